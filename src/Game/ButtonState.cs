/// <summary>
/// 任务按钮的状态
/// </summary>
public enum ButtonState
{
    ACCEPT_TASK,    // 接受任务
    CHECK_TASK,     // 查看进行中的任务
    GET_TASK,       // 领取任务奖励
    NPC_TASK,       // 与NPC对话的任务
}
