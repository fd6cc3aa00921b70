namespace GameLogical.MessageHanel
{
    /// <summary>
    /// 活动界面的分页，打开时为公告
    /// </summary>
    public enum EActivity
    {
        EAnnouncement = 1,  //公告
        VIP = 2,
        ETin = 3,           //活跃度
        ENumber = 4,        //抽奖
    }
}
