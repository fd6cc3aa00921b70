/*
 * Runs the startup loading screen. EnterGameLoading shows it, initialises the event, entity,
 * level, skill, effect, buff and file managers in that order, and then loads the monster data.
 * EnterGameLoadingFinish requests the player selection UI, sets the string data and hides the
 * screen.
 */
using UnityEngine;
using AppUtility;
using GameLogical;
using GameEvent;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Skill;
using GameLogical.GameLevel;
using GameLogical.GameSkill.Effect;
using GameLogical.GameSkill.Buff;
using common;
using MGResouce;

public class UILoading : UIBass
{
    public void EnterGameLoading()
    {
        show(); 
        Singleton<EventMgr>.GetInstance().InitEventMgr();
        Singleton<EnitityMgr>.GetInstance().Init();
        Singleton<GameLevelMgr>.GetInstance().Init();
        Singleton<SkillMgr>.GetInstance().Init();
        Singleton<EffectMgr>.GetInstance().Init();
        Singleton<CBuffMgr>.GetInstance().Init();

        // fileMgr.Init must come before its config is read below.
        Singleton<fileMgr>.GetInstance().Init(); 
        int handle = 0;
        // An isLocalData of 1 parses the CSV held by the GameMain object's common component right
        // away. Any other value loads the CSV through the resource loader, which calls
        // LoadMonsterCsv later.
        if (Singleton<fileMgr>.GetInstance().config.isLocalData == 1)
        {
            common.common com = GameObject.Find("GameMain").GetComponent<common.common>();
           
            Singleton<fileMgr>.GetInstance().LoadMonsterCsv(com.GetCsvData("monster"));
        }
        else
        {
            gameGlobal.g_rescoureLoader.LoadRescoure(Singleton<fileMgr>.GetInstance().config.monsterCsv, new RescoureLoader.CallBack(Singleton<fileMgr>.GetInstance().LoadMonsterCsv), ref handle);
        }
    }

    public void EnterGameLoadingFinish()
    {
        LoadUIData data = new LoadUIData();
        data.name = "SelectPlayerUI";
        data.packName = "SelectPlayerUI";
        data.scriptName = "UISelectPlayer";
        // ShowSelectPlayer receives the UI once the bundle has loaded.
        data.LoadUICallBack = gameGlobal.ShowSelectPlayer;
        BundleMgr.Instance.LoadUI(data);

        UICommon.SetStringData();

        hide();
    }


}
