/*
 * The character info screen. LoadObject hides it and requests three prefabs from the Playerinfo
 * bundle. After the third callback, Init sets up the shared selection effect, the dress-up UI and
 * the hidden skill panel, wires the buttons, and shows the screen. show does nothing until
 * playerDressUpUI exists, then fills in name, level and fighting power. showSkill opens the skill
 * description, and hide also hides the selection effect.
 */
using UnityEngine;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;

/// <summary>
/// 角色信息界面：角色装扮、宝石镶嵌和角色技能说明
/// </summary>
public class PlayerInfoUI : UIBass
{
    public PlayerDressUpUI playerDressUpUI;
    //角色技能说明面板
    private TipsPlayerSkillPanel m_skillPanel;
    /// <summary>
    /// Init runs when this reaches 3, matching the three LoadChild calls.
    /// </summary>
    private int LoadNum = 0;

    /// <summary>
    /// 读取界面，加载装扮格子、宝石格子和镶嵌孔
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        gameObject.SetActive(false);
        LoadChild("DressUpItem");
        LoadChild("PlayerGemItem");
        LoadChild("HoldList");
    }

    private void LoadChild(string name)
    {
        LoadUIData data = new LoadUIData();
        data.packName = "Playerinfo";
        data.name = name;
        data.isMask = false;
        data.LoadUICallBack = LoadChildObj;
        BundleMgr.Instance.LoadUI(data);
    }

    public void LoadChildObj(LoadUIData data)
    {
        m_objList[data.name] = data.ob;
        LoadNum++;
        if (LoadNum == 3)
        {
            Init();
            show();
        }
    }

    private void Init()
    {
        //装扮格子的选中效果
        if (gameGlobal.g_ChoiceEffect == null)
        {
            // Created only once and kept on gameGlobal, so later openings reuse the same effect.
            gameGlobal.g_ChoiceEffect = new ChoiceEffect();
            gameGlobal.g_ChoiceEffect.Init();
        }
        playerDressUpUI = new PlayerDressUpUI(transform);
        m_skillPanel = new TipsPlayerSkillPanel();
        m_skillPanel.Init(transform);
        // The skill panel stays hidden until showSkill opens it.
        m_skillPanel.m_panelTran.gameObject.SetActive(false);

        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("playerSkillPanel/CloseButton").gameObject).onClick += OnClick;
    }

    public override void show()
    {
        if (playerDressUpUI == null)
        {
            //格子还没加载完，加载完后显示
            return;
        }
        base.show();
        if (gameGlobal.g_mainUI != null)
        {
            gameGlobal.g_mainUI.hide();
        }
        PlayerDto player = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
        transform.FindChild("PlayerUser/name").GetComponent<UILabel>().text = player.name;
        // For example, level 12 is shown as "Lv.12".
        transform.FindChild("PlayerUser/lv").GetComponent<UILabel>().text = "Lv." + player.lv;
        //出战宠物的总战斗力
        transform.FindChild("PlayerUser/fightPower").GetComponent<UILabel>().text = gameGlobal.g_fightingPower.GetAllData().ToString();
        playerDressUpUI.SetActive(true);
    }

    /// <summary>
    /// 显示角色技能的说明
    /// </summary>
    /// <param name="id">技能配置id</param>
    public void showSkill(string id)
    {
        show();
        // Before the prefabs finish loading m_skillPanel is null, so the request is dropped.
        if (m_skillPanel == null)
        {
            return;
        }
        // The id must be numeric: "3001" gives 3001, and a non-numeric string makes int.Parse
        // throw.
        m_skillPanel.SetData(int.Parse(id));
        m_skillPanel.m_panelTran.gameObject.SetActive(true);
    }

    public override void hide()
    {
        if (gameGlobal.g_ChoiceEffect != null)
        {
            // The dress-up selection effect is hidden together with the screen.
            gameGlobal.g_ChoiceEffect.hide();
        }
        base.hide();
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("ReturnButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            hide();
            gameGlobal.GameMainShow();
        }
        else if (go.name.Equals("CloseButton"))
        {
            // Closes only the skill panel and leaves the rest of the screen open.
            m_skillPanel.m_panelTran.gameObject.SetActive(false);
        }
    }
}
