namespace GameLogical.TaskEntity
{
    /// <summary>
    /// 任务的常量，与 TaskDto 中的值相同
    /// </summary>
    public enum StaticTaskConst
    {
        TASK_ISSUCCESS_0 = 0,   //未完成
        TASK_ISSUCCESS_1 = 1,   //已完成
        TASK_MAIN = 1,          //主线任务
        TASK_SUB = 2,           //扩展任务
    }
}
