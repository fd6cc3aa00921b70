/// <summary>
/// 物品、宠物提示面板的种类
/// </summary>
public enum TipsType
{
    TIPS_TYPE_PET_PANEL,            // 宠物
    TIPS_TYPE_PET_SKILL_PANEL,      // 宠物技能
    TIPS_TYPE_PET_WEAPON_PANEL,     // 宠物装备
    TIPS_TYPE_PLAYER_WEAPON_PANEL,  // 角色装备
    TIPS_TYPE_PET_STONE_PANEL,      // 宠物宝石
    TIPS_TYPE_PLAYER_STONE_PANEL,   // 角色宝石
    TIPS_TYPE_MATERIAL_PANEL,       // 材料
}
