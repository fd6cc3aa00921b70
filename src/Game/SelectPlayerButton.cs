/*
 * Handles a click on one character slot. While the select screen allows clicks, it stores the
 * slot's position among its siblings as the selected index and starts login.
 */
using UnityEngine;

/// <summary>
/// 选择角色界面上的一个角色格子：点击后用这个角色登录
/// </summary>
public class SelectPlayerButton : MonoBehaviour
{
    /// <summary>
    /// 格子在角色列表中的位置
    /// </summary>
    public int Index
    {
        get
        {
            Transform parent = transform.parent;
            for (int i = 0; i < parent.childCount; i++)
            {
                if (parent.GetChild(i) == transform)
                {
                    return i;
                }
            }
            // Reached only if this transform is not among its parent's children.
            return 0;
        }
    }

    void OnClick()
    {
        if (gameGlobal.g_SelectPlayerUI.m_CanClick)
        {
            PlayerLogin();
        }
    }

    /// <summary>
    /// 用这个格子的角色登录
    /// </summary>
    public void PlayerLogin()
    {
        gameGlobal.g_SelectPlayerUI.m_curSelectIndex = Index;
        gameGlobal.g_SelectPlayerUI.PlayerLogin();
    }
}
