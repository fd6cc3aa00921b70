/*
 * Base for resident pages, whose show and hide only toggle the GameObject active, without
 * destroying it.
 */
using UnityEngine;

/// <summary>
/// 常驻界面基类（加载页等），不从资源包加载，只做显示与隐藏
/// </summary>
public class UIBassStaticPage : MonoBehaviour
{
    public virtual void show()
    {
        gameObject.SetActive(true);
    }

    public virtual void hide()
    {
        gameObject.SetActive(false);
    }
}
