/// <summary>
/// 角色形象ID（playerData.figureurl，即资源表里主角形象的ID）
/// </summary>
public enum HeadSculpture
{
    BOY1 = 1,
    BOY2 = 2,
    BOY3 = 3,
    GIRL1 = 4,
    GIRL2 = 5,
    GIRL3 = 6,
}
