/// <summary>
/// 图标的种类（IconInterface.GetData）
/// </summary>
public enum IconType
{
    Item,       // 物品
    Monster,    // 怪物
    Skill,      // 技能
    Pet,        // 宠物
    SquareHead, // 方形头像
    RoundHead,  // 圆形头像
}
