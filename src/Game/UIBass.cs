/*
 * Base for pages loaded from resources. show makes this page the current one in gameGlobal, hiding
 * the previous page first, and hide deactivates and destroys the page's GameObject. A page that
 * has been replaced therefore has to be loaded again. LoadObject lazily creates the name-keyed
 * resource dictionary that subclasses fill. The remaining helpers slide title bars in local
 * coordinates with iTween.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面基类：加载界面用到的资源，显示与隐藏
/// 显示一个界面时关掉当前界面；关掉的界面销毁，再打开时重新加载（弹出框不经过这里）
/// </summary>
public class UIBass : MonoBehaviour
{
    /// <summary>
    /// 界面加载的资源，按名字存放
    /// </summary>
    public Dictionary<string, Object> m_objList;

    public virtual void LoadObject()
    {
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }
    }

    public virtual void show()
    {
        //当前界面（宠物信息等弹出界面会先隐藏它，战斗技能取它加载的资源）
        if (gameGlobal.g_curPage != null && gameGlobal.g_curPage != this)
        {
            // hide destroys the old page, so it cannot simply be shown again.
            gameGlobal.g_curPage.hide();
        }
        // Records the page being replaced before this one becomes current.
        gameGlobal.g_lastPage = gameGlobal.g_curPage;
        gameGlobal.g_curPage = this;
        gameObject.SetActive(true);
    }

    public virtual void hide()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    /// <summary>
    /// 标题栏从上方滑入
    /// </summary>
    public void ShowMove(Transform title)
    {
        // Stopping running tweens first keeps an earlier slide from fighting this one.
        iTween.Stop(title.gameObject);
        // Starts at local y 100 and springs down to the title's current position.
        ObjMove(title, new Vector3(title.localPosition.x, 100f, title.localPosition.z), 0.2f, true);
    }

    /// <summary>
    /// 标题栏向上滑出
    /// </summary>
    public void hideMove(Transform title)
    {
        iTween.Stop(title.gameObject);
        // Slides linearly to local y 100 over 0.2 s, the same point ShowMove starts from.
        iTween.MoveTo(title.gameObject, iTween.Hash("y", 100f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// 物体从 from（本地坐标）移动回当前位置，isSpring 为弹性效果（标题栏用）
    /// </summary>
    public void ObjMove(Transform obj, Vector3 from, float time, bool isSpring)
    {
        // MoveFrom jumps the object to from and tweens it back to where it was. Spring easing
        // overshoots and then settles.
        iTween.MoveFrom(obj.gameObject, iTween.Hash("position", from, "islocal", true, "time", time,
            "easetype", isSpring ? iTween.EaseType.spring : iTween.EaseType.linear));
    }
}
