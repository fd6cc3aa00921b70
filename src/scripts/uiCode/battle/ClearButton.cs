/*
 * Offers to clear the raid cooldown. When time remains, it computes a clear count and shows a
 * confirm dialog whose callback, ClearCD, sends the clear request and plays a sound.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;
using GameMessgeHandle;
using MuscClip;

public class ClearButton : MonoBehaviour
{
    void OnClick()
    {
        if ((Singleton<GameDataCenter>.GetInstance().MonsterCDtime - Singleton<GameDataCenter>.GetInstance().userLoginData.loginTime) > 0)
        {
            //实现清楚急袭cd
            int clearCount=(int)((Singleton<GameDataCenter>.GetInstance().MonsterCDtime - Singleton<GameDataCenter>.GetInstance().userLoginData.loginTime)
                / Singleton<GameDataCenter>.GetInstance().userLoginData.clearCdTime);
            // Rounds the quotient up whenever a remainder is left. For example, 250 remaining with
            // clearCdTime 100 gives 2, and the remainder 50 makes it 3.
            if ((Singleton<GameDataCenter>.GetInstance().MonsterCDtime - Singleton<GameDataCenter>.GetInstance().userLoginData.loginTime)
                % Singleton<GameDataCenter>.GetInstance().userLoginData.clearCdTime > 0)
            {
                clearCount++;
            }

            // The dialog text is two localized strings with the count between them.
            gameGlobal.g_Show.Show(string.Empty,gameGlobal.GetStr(149)
           +(clearCount).ToString()+gameGlobal.GetStr(150),
           ClearCD);
        }
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(gameObject);
    }
    void ClearCD()
    {
        main.SendNetMessage(LevelMessageRegister.EVENT_CLEAR_CD_TIME, null);
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
    }
}
