/// <summary>
/// 角色形象ID（playerData.figureurl，即资源表里主角形象的ID）
/// </summary>
public enum HeadSculpture
{
    /// <summary>
    /// The six IDs run in sequence: boys 11001 to 11003, girls 11004 to 11006.
    /// </summary>
    BOY1 = 11001,
    BOY2 = 11002,
    BOY3 = 11003,
    GIRL1 = 11004,
    GIRL2 = 11005,
    GIRL3 = 11006,
}
