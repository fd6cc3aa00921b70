/*
 * Returns to the main page, hides the monster invasion UI, and plays the back sound and click
 * effect.
 */
using UnityEngine;
using AppUtility;
using GameMessgeHandle;
using MuscClip;
public class BackButton : MonoBehaviour
{
    void OnClick()
    {
        gameGlobal.GameMainShow();
        gameGlobal.g_MonsterInvasionUI.hide();
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(gameObject);
    }
}
