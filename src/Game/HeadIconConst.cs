/// <summary>
/// 对话表 headIcon：说话人头像的位置
/// </summary>
public enum HeadIconConst
{
    RIGHT = 0,
    LEFT = 1,
}
