/*
 * A MonoBehaviour on the object GameLevelMgr.Init creates; each frame it passes Time.deltaTime to
 * GameLevelMgr.Update.
 */
using UnityEngine;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 每帧驱动关卡(战斗)逻辑的组件
    /// </summary>
    public class GameLevelUpdate : MonoBehaviour
    {
        void Update()
        {
            AppUtility.Singleton<GameLevelMgr>.GetInstance().Update(Time.deltaTime);
        }
    }
}
