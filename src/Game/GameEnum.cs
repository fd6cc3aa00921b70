/// <summary>
/// 任务列表中的任务类型（图标 57001~57007）
/// </summary>
public enum TaskTpye
{
    MainTask,       //主线任务
    ExtenTask,      //扩展任务
    FilTask,        //完成的主线任务
    ExtenFilTask,   //完成的扩展任务
    AttackNpc,      //打npc的任务
    AttackLevel,    //闯关任务
    UnFilTask,      //未完成的任务
}

/// <summary>
/// 进入PVP战斗的界面，战斗结束后回到这里
/// </summary>
public enum EnterPage
{
    FightArea,      //竞技场
    Friend,         //查看其他玩家
    Chat,           //聊天
}

/// <summary>
/// 阵型界面的类型，与宠物包 fightFlag 相同
/// </summary>
public enum FormationState
{
    PVE = 0,
    PVP = 1,
}

/// <summary>
/// 阵型中宠物是否可以拖动
/// </summary>
public enum DragFlag
{
    DRAG_LOCK,
    DRAG_UNLOCK,
}

/// <summary>
/// 装备强化界面的分页
/// </summary>
public enum EquipMentStrengthType
{
    STRENGTH,       //强化
    RAISINGUP,      //升品
    INLAID,         //镶嵌
}

/// <summary>
/// 宠物排序界面的排序方式
/// </summary>
public enum ExperienceSortType
{
}

/// <summary>
/// 剧情对话的说话人，与对话表 talkerType 相同
/// </summary>
public enum TalkerTypeConst
{
    TALKER_TYPE_NPC = 1,
    TALKER_TYPE_PLAYER = 2,
}

/// <summary>
/// 进入招募界面之前的界面，与 GameDataCenter.BeforeShowRecruit 相同
/// </summary>
public enum LastPage
{
    GameMainUI = 0, //主界面
    PoinsUI = 1,    //据点界面
}
