/*
 * Binds the arena command keys to FightAreaMessageHandle. Several keys share a handler because
 * their replies are read the same way, and RegisterMessage must run before the arena replies
 * arrive.
 */
namespace GameMessgeHandle
{
    /// <summary>
    /// 竞技场消息注册类
    /// </summary>
    public class FightAreaMessageRegister
    {
        /// <summary>
        /// 我的竞技场信息和可挑战的玩家
        /// </summary>
        public static string FIGHT_SHOW_PLAYER = "arena#show_player";

        /// <summary>
        /// 竞技场前一百名
        /// </summary>
        public static string FIGHT_BEFORE_RANK = "arena#before_rank";

        /// <summary>
        /// 我附近的一百名
        /// </summary>
        public static string FIGHT_BESIDE_RANK = "arena#beside_rank";

        /// <summary>
        /// 战报
        /// </summary>
        public static string FIGHT_RESULT = "arena#result";

        /// <summary>
        /// 清除挑战CD
        /// </summary>
        public static string FIGHT_CLEAR_CD = "arena#clear_cd";

        /// <summary>
        /// 增加挑战次数
        /// </summary>
        public static string FIGHT_ADD_TIMES = "arena#add_times";

        public static void RegisterMessage()
        {
            MessgeHandle.RegisterMsgHanle(FIGHT_SHOW_PLAYER, FightAreaMessageHandle.ShowPlayer);
            // The top-100 and nearby-100 rank replies both go to ShowRank and fill the same list.
            MessgeHandle.RegisterMsgHanle(FIGHT_BEFORE_RANK, FightAreaMessageHandle.ShowRank);
            MessgeHandle.RegisterMsgHanle(FIGHT_BESIDE_RANK, FightAreaMessageHandle.ShowRank);
            MessgeHandle.RegisterMsgHanle(FIGHT_RESULT, FightAreaMessageHandle.ShowResult);
            // Clearing the CD and buying extra attempts both go to UpdateArena, which reads the
            // optional playerDto and playerArenaDto from either reply.
            MessgeHandle.RegisterMsgHanle(FIGHT_CLEAR_CD, FightAreaMessageHandle.UpdateArena);
            MessgeHandle.RegisterMsgHanle(FIGHT_ADD_TIMES, FightAreaMessageHandle.UpdateArena);
        }
    }
}
