/*
 * Binds the map, stronghold, battle, monster invasion, task and arena battle keys to
 * LevelMessageHandle. RegisterMessage hands each "module#action" key to
 * MessgeHandle.RegisterMsgHanle, and several keys share one handler, so a change to a shared
 * handler affects every key routed to it. All 21 constants are registered, each exactly once.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 关卡消息注册类：地图、据点、战斗、怪物入侵、任务、竞技场对战
    /// </summary>
    public class LevelMessageRegister
    {
        /// <summary>
        /// 主线地图
        /// </summary>
        public static string MAP_SHOW = "map#show";

        /// <summary>
        /// 地图内的据点
        /// </summary>
        public static string POIN_SHOW = "point#show";

        /// <summary>
        /// 据点信息（关卡任务与奖励）
        /// </summary>
        public static string POINT_SHOW_POINT_INFO = "point#show_point_info";

        /// <summary>
        /// 购买据点攻打次数
        /// </summary>
        public static string POINT_BUY_POINY_ATTACK = "point#buy_point_attack";

        /// <summary>
        /// 购买扫荡次数
        /// </summary>
        public static string POINT_BUY_SKIP_COUNT = "point#buy_skip_count";

        /// <summary>
        /// 清除扫荡CD
        /// </summary>
        public static string CLEAR_SKIP_PVE_CD = "point#clear_skip_pve_cd";

        /// <summary>
        /// 进入据点战斗
        /// </summary>
        public static string LEVEL_ENTER = "level#enter";

        /// <summary>
        /// 新手第一场战斗
        /// </summary>
        public static string FRIST_LEVEL = "level#frist_level";

        /// <summary>
        /// 据点战斗结果
        /// </summary>
        public static string LEVEL_RESULT = "level#result";

        /// <summary>
        /// 扫荡结果
        /// </summary>
        public static string SKIP_LEVEL_RESULT = "level#skip_level_result";

        /// <summary>
        /// 怪物入侵事件列表
        /// </summary>
        public static string EVENT_VIEW_EVENTS = "event#view_events";

        /// <summary>
        /// 出战怪物入侵事件
        /// </summary>
        public static string EVENT_ATTACK_EVENT = "event#attack_event";

        /// <summary>
        /// 怪物入侵战斗结果
        /// </summary>
        public static string EVENT_RESULT = "event#result";

        /// <summary>
        /// 清除怪物入侵CD
        /// </summary>
        public static string EVENT_CLEAR_CD_TIME = "event#clear_cd_time";

        /// <summary>
        /// 所有任务
        /// </summary>
        public static string TASK_VIEW_ALL_TASK = "task#view_all_task";

        /// <summary>
        /// 接任务
        /// </summary>
        public static string TASK_ACCEPT_TASK = "task#accept_task";

        /// <summary>
        /// 交任务
        /// </summary>
        public static string TASK_SUBMIT_TASK = "task#submit_task";

        /// <summary>
        /// 出战任务npc
        /// </summary>
        public static string TASK_FIGHT_TASK_NPC = "task#fight_task_npc";

        /// <summary>
        /// 任务npc战斗结果
        /// </summary>
        public static string TASK_NPC_RESULT = "task#npc_result";

        /// <summary>
        /// 竞技场对战
        /// </summary>
        public static string FIGHT_FIGHT_PVP = "fight#fight_pvp";

        /// <summary>
        /// 竞技场对战结果
        /// </summary>
        public static string FIGHT_PVP_RESULT = "fight#pvp_result";

        public static void RegisterMessage()
        {
            // Viewing the map, the strongholds on it and one stronghold's task and reward info are
            // three separate handlers.
            MessgeHandle.RegisterMsgHanle(MAP_SHOW, LevelMessageHandle.MapEnter);
            MessgeHandle.RegisterMsgHanle(POIN_SHOW, LevelMessageHandle.PointsShow);
            MessgeHandle.RegisterMsgHanle(POINT_SHOW_POINT_INFO, LevelMessageHandle.GetLevelTaskInfo);
            // Buying attack attempts, buying sweep attempts and clearing the sweep CD each have
            // their own handler.
            MessgeHandle.RegisterMsgHanle(POINT_BUY_POINY_ATTACK, LevelMessageHandle.BuyPointAttack);
            MessgeHandle.RegisterMsgHanle(POINT_BUY_SKIP_COUNT, LevelMessageHandle.BuySkipCount);
            MessgeHandle.RegisterMsgHanle(CLEAR_SKIP_PVE_CD, LevelMessageHandle.ClearSkipPveCD);
            // The regular stronghold battle and the tutorial first battle both go to LevelEnter,
            // so its reply handling has to cover both.
            MessgeHandle.RegisterMsgHanle(LEVEL_ENTER, LevelMessageHandle.LevelEnter);
            MessgeHandle.RegisterMsgHanle(FRIST_LEVEL, LevelMessageHandle.LevelEnter);
            // Battle results and sweep results share LevelEndResult.
            MessgeHandle.RegisterMsgHanle(LEVEL_RESULT, LevelMessageHandle.LevelEndResult);
            MessgeHandle.RegisterMsgHanle(SKIP_LEVEL_RESULT, LevelMessageHandle.LevelEndResult);
            // The four monster invasion keys, for the list, attack, result and CD clear, each have
            // their own handler.
            MessgeHandle.RegisterMsgHanle(EVENT_VIEW_EVENTS, LevelMessageHandle.MonsterInvasionEvent);
            MessgeHandle.RegisterMsgHanle(EVENT_ATTACK_EVENT, LevelMessageHandle.AttackMonsterInvasionEvent);
            MessgeHandle.RegisterMsgHanle(EVENT_RESULT, LevelMessageHandle.ResultMonsterInvasionEvent);
            MessgeHandle.RegisterMsgHanle(EVENT_CLEAR_CD_TIME, LevelMessageHandle.ClearCDTime);
            // Accepting a task reuses GetALLTaskInfo, the same handler as viewing all tasks.
            MessgeHandle.RegisterMsgHanle(TASK_VIEW_ALL_TASK, LevelMessageHandle.GetALLTaskInfo);
            MessgeHandle.RegisterMsgHanle(TASK_ACCEPT_TASK, LevelMessageHandle.GetALLTaskInfo);
            MessgeHandle.RegisterMsgHanle(TASK_SUBMIT_TASK, LevelMessageHandle.EnsureTaskResult);
            // Fighting a task NPC and its result use separate handlers, matching the enter and
            // result pair used for strongholds.
            MessgeHandle.RegisterMsgHanle(TASK_FIGHT_TASK_NPC, LevelMessageHandle.FightTaskNpc);
            MessgeHandle.RegisterMsgHanle(TASK_NPC_RESULT, LevelMessageHandle.TaskNpcResult);
            // Arena battles use the "fight#" module and are registered here, not in
            // FightAreaMessageRegister.
            MessgeHandle.RegisterMsgHanle(FIGHT_FIGHT_PVP, LevelMessageHandle.FightPvP);
            MessgeHandle.RegisterMsgHanle(FIGHT_PVP_RESULT, LevelMessageHandle.FightPvPResult);
        }
    }
}
