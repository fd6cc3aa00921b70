namespace GameLogical
{
    /// <summary>
    /// 成就奖励类型
    /// </summary>
    public enum AchieveRewardMoudel
    {
        /// <summary>
        /// Values start at 1, so a reward type of 0 matches no member.
        /// </summary>
        GLOD = 1,       // 金币
        MONEY = 2,      // 钻石
        ITEM = 3,       // 物品
        PET = 4,        // 宠物
    }
}
