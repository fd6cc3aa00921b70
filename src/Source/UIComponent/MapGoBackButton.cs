/*
 * On tap, returns to the main page, plays the back sound and shows the click effect.
 */
using UnityEngine;
using MuscClip;

    public class MapGoBackButton : MonoBehaviour
    {
        void OnClick()
        {
            gameGlobal.GameMainShow();
			AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips( MusicClipMgr.MusicType.BackButtonSound );
            gameGlobal.ClickEffect(gameObject);
        }
    }
