namespace common
{
    /// <summary>
    /// 配置表类型
    /// </summary>
    public enum CsvType
    {
        CSV_TYPE_DICTIONARY,    // 字典(文字)表
        CSV_TYPE_RESOUCE,       // 资源表
        CSV_TYPE_ITEM,          // 物品表
        CSV_TYPE_PET,           // 宠物表
        CSV_TYPE_SKILL,         // 技能表
        CSV_TYPE_BUFF,          // Buff表
        CSV_TYPE_MONSTER,       // 怪物表
        CSV_TYPE_TASK,          // 任务表
        CSV_TYPE_TALK,          // 对话表
        CSV_TYPE_EXPUPGRADE,    // 升级经验表
        CSV_TYPE_NAME,          // 随机名字表
        CSV_TYPE_VIP,           // VIP表
        CSV_TYPE_LEVEL,         // 关卡表
        CSV_TYPE_MINLEVEL,      // 功能开放等级表
        CSV_TYPE_ACHIEVE,       // 成就表
        CSV_TYPE_PLAYER,        // 主角(职业)表
        CSV_TYPE_TITLE,         // 称号表
    }
}
