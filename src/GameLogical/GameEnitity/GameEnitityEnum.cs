namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 结算界面的战斗类型
    /// </summary>
    public enum ResultType
    {
        RESULT_TYPE_PVE,        //关卡
        RESULT_TYPE_PVP,        //竞技
        RESULT_TYPE_EVENT,      //怪物入侵
        RESULT_TYPE_CARBON,     //副本
    }

    /// <summary>
    /// 主角状态
    /// </summary>
    public enum PlayerStateType
    {
        ePlayerStateType_NORMAL = 0,
        ePlayerStateType_DEAD,
    }

    /// <summary>
    /// 宠物品质，显示用
    /// </summary>
    public enum QualityEnum
    {
        白色 = 1,
        绿色,
        蓝色,
        紫色,
        橙色,
    }

    /// <summary>
    /// 宠物职业，显示用，值为职业id
    /// </summary>
    public enum PetProfessionEnum
    {
        刺客 = 11,
        战士 = 12,
        法师 = 13,
        德鲁伊 = 14,
    }
}
