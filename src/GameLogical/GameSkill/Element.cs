namespace GameLogical.GameSkill
{
    /// <summary>
    /// 技能元素，值与技能表 element 列相同（-1 无元素），显示用
    /// </summary>
    public enum Element
    {
        冰 = 0,
        火,
        土,
        木,
        光,
        风,
    }
}
