/// <summary>
/// 宝石的细分类型（物品表 detalType）
/// </summary>
public enum Gem_Sanctuary
{
    Gem_Sanctuary_One = 7001,   // 攻击（主角宝石 7001~7020，与 InlaidPlayerEquipment 的 detalType 相同）
    Gem_Sanctuary_two,          // 暴击
    Gem_Sanctuary_three,        // 英雄经验掉率
    Gem_Sanctuary_four,         // 伤害
    Gem_Sanctuary_five,         // 游戏币掉率
    Gem_Sanctuary_six,          // 宠物掉率
    Gem_Sanctuary_seven,        // 橙色宠物掉率
    Gem_Sanctuary_eiget,        // 紫色宠物掉率
    Gem_Sanctuary_nine,         // 蓝色宠物掉率
    Gem_Sanctuary_ten,          // 材料掉率
    Gem_Sanctuary_eleven,       // 英雄宝石掉率
    Gem_Sanctuary_twelve,       // 宠物宝石掉率
    Gem_Sanctuary_thirteen,     // 英雄装扮掉率
    Gem_Sanctuary_fourteen,     // 命中
    Gem_Sanctuary_fifteen,      // 水属性
    Gem_Sanctuary_sixteen,      // 火属性
    Gem_Sanctuary_seventeen,    // 地属性
    Gem_Sanctuary_eighteen,     // 暗属性
    Gem_Sanctuary_nineteen,     // 光属性
    Gem_Sanctuary_twenty,       // 风属性
}
