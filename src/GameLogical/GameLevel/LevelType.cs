namespace GameLogical.GameLevel
{
    /// <summary>
    /// 当前战斗的类型
    /// </summary>
    public enum LevelType
    {
        LEVEL_TYPE_PVE_NORMAL_POINT,        //普通据点
        LEVEL_TYPE_PVE_TASK_NPC,            //任务npc
        LEVEL_TYPE_PVE_MONSTER_INVASION,    //怪物入侵
        LEVEL_TYPE_PVE_CARBON_POINT,        //副本
        LEVEL_TYPE_PVP,
    }
}
