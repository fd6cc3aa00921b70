/// <summary>
/// 游戏所处的阶段
/// </summary>
public enum GameState
{
    GAME_STATE_LOGIN,       // 登录
    GAME_STATE_MAIN_GAME,   // 进入游戏
}
