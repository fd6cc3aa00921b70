namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 实体类型
    /// </summary>
    public enum EnitityType
    {
        ENITITY_TYPE_NULL = 0,
        // 主角
        ENITITY_TYPE_CHARACTER,
        // 宠物
        ENITITY_TYPE_PET,
        // 怪物
        ENITITY_TYPE_MONSTER,
        // 子弹
        ENITITY_TYPE_BULLET,
    }

    /// <summary>
    /// 碰撞区域类型
    /// </summary>
    public enum AreaType
    {
        AREA_TYPE_NULL = 0,
        // 视野范围
        AREA_TYPE_EYE_SHOT,
        // 攻击范围
        AREA_TYPE_ATTACK,
        // 城门
        AREA_TYPE_CITY,
    }
}
