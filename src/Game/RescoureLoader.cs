/*
 * Loads text assets from Resources one frame after each request and passes each to the caller's
 * callback. Every request gets a number from a counter that Init resets to zero, so the first
 * request after Init gets handle 1.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 配置表加载：按路径读出 TextAsset 后回调
/// </summary>
public class RescoureLoader : MonoBehaviour
{
    public delegate void CallBack(TextAsset asset);

    private int m_handle;

    public void Init()
    {
        m_handle = 0;
        // 首次加载：游戏配置和配置表
        AppUtility.Singleton<common.fileMgr>.GetInstance().Init();
        gameGlobal.FinishFirstLoad();
    }

    /// <summary>
    /// 加载 Resources 下 path 的文本，下一帧回调；handle 返回本次加载的编号
    /// </summary>
    public void LoadRescoure(string path, CallBack callBack, ref int handle)
    {
        m_handle++;
        handle = m_handle;
        StartCoroutine(Load(path, callBack));
    }

    IEnumerator Load(string path, CallBack callBack)
    {
        // Waiting one frame keeps the callback out of LoadRescoure itself. A missing asset is
        // logged and still passed to the callback as null.
        yield return null;
        TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("can not load: " + path);
        }
        callBack(asset);
    }
}
