/*
 * Drives the main menu HUD. Init attaches click handlers to the ChildSystemButton and
 * OtherFunctions button groups and to ActivityAnnouncement, fills the character sheet from
 * GameDataCenter's player data, wires the tower buttons under parent, and creates the tower
 * upgrade popup hidden. Clicks are routed by GameObject name: child-system buttons go to
 * ChildSystemUIOnClick and tower buttons go to OnClick, so renaming an object in the scene
 * disconnects its branch. Most branches hide the main UI, then show a panel, send a net message,
 * or ask BundleMgr to load a UI bundle with a show callback. Update watches Escape to offer
 * quitting.
 */
using UnityEngine;
using GameLogical;
using GameMessgeHandle;
using GameLogical.Building;
using common;
using AppUtility;
using GameLogical.GameEnitity;
using MGResouce;
using MuscClip;

public class MainUIPanelControl : MonoBehaviour
{
    /// <summary>
    /// InitTowwer calls FindChild on this with no null check, so it must be assigned before Init
    /// runs. It is searched for DefenceTower, PetTowwer and Tower.
    /// </summary>
    public Transform parent;//留意anchor类型
    private GameObject DefenceTower;
    private GameObject PetTowwer;
    private GameObject Tower ;
    private GameObject levelUp;
    private GameObject Recruit;
    /// <summary>
    /// Set to the upgrade sub-panel touched by the latest tower click in OnClick. It is reassigned
    /// on every such click, so it holds no state from one click to the next.
    /// </summary>
    private GameObject temp;
    private Transform characterSheet;
#region 子system
    Transform ChildSystemButton;//子system按钮群
    Transform OtherFunctions;//其他功能群
#endregion
#region 贴图说明
    public TowerPopUpPanel towerPopUpPanel;
    #endregion
    public MainUIPanelControl()
    {
    }

    /// <summary>
    /// Setting transform.parent keeps the world pose and changes the local values. The prefab's
    /// local position and scale are therefore applied again after reparenting.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefabs)
    {
        GameObject go = Instantiate(prefabs) as GameObject;
        go.transform.parent = parent.transform;
        go.transform.localPosition = prefabs.transform.localPosition;
        go.transform.localScale = prefabs.transform.localScale;
        return go;
    }

    /// <summary>
    /// Call this once, after the panel's children exist. A second call appends ChildSystemUIOnClick
    /// to ActivityAnnouncement again with +=, so each click would run it twice. The grouped buttons
    /// are protected by the null check in AddChildSystemEventListener.
    /// </summary>
    public void Init()
    {
#region 角色个人信息HUD
        transform.FindChild("CharacterSheet/Background").gameObject.SetActive(false);

        #region 查找子system的按钮群
        ChildSystemButton = transform.FindChild("ChildSystemButton");
        AddChildSystemEventListener(ChildSystemButton);
        OtherFunctions=transform.FindChild("OtherFunctions");
        AddChildSystemEventListener(OtherFunctions);
        UIEventListener.Get(transform.FindChild("ActivityAnnouncement").gameObject).onClick += ChildSystemUIOnClick;
        #endregion

        InitTowwer();
        characterSheet = transform.FindChild("CharacterSheet");
        UILabel txtUserName = characterSheet.FindChild("UserNameLabel").GetComponent<UILabel>();
        txtUserName.text = Singleton<GameDataCenter>.GetInstance().playerData.name;
        UILabel txtRoleLevel = characterSheet.FindChild("RoleLevelLabel").GetComponent<UILabel>();
        txtRoleLevel.text = Singleton<GameDataCenter>.GetInstance().playerData.lv.ToString();

        #endregion
#region 建筑升级有关
        
        // Wraps the TowerPopUpPanel child. The LevelUp branch of OnClick later loads a BuildDto
        // into it and shows it.
        towerPopUpPanel = new TowerPopUpPanel(transform.FindChild("TowerPopUpPanel"));
        towerPopUpPanel.SetActive(false);
#endregion
    }
#region 页面跳转实现
    /// <summary>
    /// 为子按钮群添加监听
    /// </summary>
    /// <param name="trans"></param>
    void AddChildSystemEventListener(Transform trans)
    {
        int Num = trans.childCount;
        for (int i = 0; i < Num; i++)
        {

            // A handler is assigned only when none is set. Running this again over the same group
            // does not stack handlers, and a handler that is already attached is left in place.
            if (UIEventListener.Get(trans.GetChild(i).gameObject).onClick == null)
            {
                UIEventListener.Get(trans.GetChild(i).gameObject).onClick = ChildSystemUIOnClick;
            }
        }
    }


    /// <summary>
    /// An unmatched name reaches only the debug log. For example, clicking Mail sends MAIL_VIEW,
    /// shows the mail UI, then hides the main UI.
    /// </summary>
    void ChildSystemUIOnClick(GameObject go)
    {
        if (go.name=="GoOnAn Expedition")
        {
            main.SendNetMessage(LevelMessageRegister.MAP_SHOW, null);
            
        }
        else if(go.name=="Package")
        {

            main.SendNetMessage(GameMessgeHandle.PackageMessageRegister.SHOW_PACK_ITEMS, null);
        }
        else if (go.name.Equals("StrengthenEquipment"))
        {
            // StrengthenEquipment and StrengthenPet both preselect the first pet before opening
            // their page.
            SelectPetOKButton.SelectFirstPet();//确认选中第一个宠物
            gameGlobal.g_mainUI.hide();
            gameGlobal.ShowEquipPage();
        }
        else if (go.name.Equals("Mail"))
        {
			main.SendNetMessage(BuildingMessageRegister.MAIL_VIEW,null);
            gameGlobal.g_MailUI.show();
            gameGlobal.g_mainUI.hide();
        }
        else if (go.name.Equals("Team"))
        {
            gameGlobal.g_mainUI.hide();
            gameGlobal.g_FormationUI.show();
        }
        else if (go.name.Equals("Skills"))
        {
            gameGlobal.g_mainUI.hide();
            gameGlobal.g_PlayerInfoUI.show();
        }
        else if (go.name.Equals("StrengthenPet"))
        {
            SelectPetOKButton.SelectFirstPet();//确认选中第一个宠物
            gameGlobal.g_mainUI.hide();
            // The pet page comes from a bundle, with gameGlobal.ShowPetPanel passed as the load
            // callback rather than shown here.
            LoadUIData uiData = new LoadUIData("PetStrengthUI", "PetStrengthUI", "PetPanel", gameGlobal.ShowPetPanel);
            BundleMgr.Instance.LoadUI(uiData);
        }
        else if (go.name.Equals("SocialContact"))
        {
            main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
            gameGlobal.g_mainUI.hide();
            LoadUIData uiData = new LoadUIData();
            uiData.name = "UI";
            uiData.packName = "Friend";
            uiData.scriptName = "FriendUI";
            uiData.LoadUICallBack = gameGlobal.ShowFriendUI;
            uiData.isDispose = false;
            BundleMgr.Instance.LoadUI(uiData);
        }
        else if (go.name.Equals("MonsterInvasion"))
        {
            gameGlobal.g_mainUI.hide();
            main.SendNetMessage(LevelMessageRegister.EVENT_VIEW_EVENTS, null);
        }
        else if (go.name.Equals("IllustratedHandbook"))
        {
			main.SendNetMessage(BuildingMessageRegister.COMMON_VIEW_LIGHT,null);
            gameGlobal.g_HandbookUI.show();
            gameGlobal.g_mainUI.hide();
        }
        else if (go.name.Equals("ActivityAnnouncement"))
        {
            // The chat bundle loads with isMask off. The main UI is hidden right after the load
            // request, not in the callback.
            LoadUIData uiData = new LoadUIData("ChatPanel", "ChatPanel", "ChatUI", gameGlobal.ShowChatUI);
            uiData.isMask = false;
            BundleMgr.Instance.LoadUI(uiData);
            gameGlobal.g_mainUI.hide();
            
        }
        Debug.Log(go.name+" Button Clicked");
        
    }

#endregion

    #region 题图部分
    /// <summary>
    /// Hooks OnClick to the tower and to its ShowUpgrade/LevelUp button. FindChild returns null for
    /// a missing child, so the following access would throw.
    /// </summary>
    void AddUIEventListener(Transform Trans)
    {
        UIEventListener.Get(Trans.gameObject).onClick += OnClick;
        Trans = Trans.FindChild("ShowUpgrade");
        GameObject levelUpButton = Trans.FindChild("LevelUp").gameObject;
        UIEventListener.Get(levelUpButton).onClick += OnClick;
    }

    //宠物栏升级列表添加监听器
    void AddPetUIEventListener(Transform Trans)
    {
        // Pet variant of the hook. Its sub-panel is PetShowUpgrade, which holds both LevelUp and
        // Recruit; these are kept in the levelUp and Recruit fields.
        UIEventListener.Get(Trans.gameObject).onClick += OnClick;
        Trans = Trans.FindChild("PetShowUpgrade");

        levelUp = Trans.FindChild("LevelUp").gameObject;
        Recruit = Trans.FindChild("Recruit").gameObject;

        UIEventListener.Get(levelUp).onClick += OnClick;
        UIEventListener.Get(Recruit).onClick += OnClick;
    }

    /// <summary>
    /// Each tower is optional, and a child missing under parent is skipped. DefenceTower and Tower
    /// share AddUIEventListener; PetTowwer uses the pet variant.
    /// </summary>
    void InitTowwer()
    {
        UnityEngine.Transform towwer = parent.FindChild("DefenceTower");

        if (towwer != null)
        {
            DefenceTower = towwer.gameObject;
            AddUIEventListener(DefenceTower.transform);
            towwer = null;
        }
        towwer = parent.FindChild("PetTowwer");

        if (towwer != null)
        {
            PetTowwer = towwer.gameObject;
            AddPetUIEventListener(PetTowwer.transform);
            towwer = null;
        }
        towwer = parent.FindChild("Tower");

        if (towwer != null)
        {
            Tower = towwer.gameObject;
            AddUIEventListener(Tower.transform);
        }
    }

    void Update()
    {
      // The quit dialog appears only while neither the sign-in panel nor the liveness panel
      // exists. Confirming sends CLOSE_GAME before Application.Quit.
      if (Input.GetKeyDown(KeyCode.Escape)&&gameGlobal.g_signIn==null && gameGlobal.g_liveness==null)
        {
            gameGlobal.g_Show.Show(string.Empty, "是否退出", () =>
            {
                main.SendNetMessage(PlayerMessageRegister.CLOSE_GAME, null);
                Application.Quit();
            });
        }
    }

    /// <summary>
    /// 从建筑列表中查找建筑
    /// </summary>
    /// <returns></returns>
    public static BuildDto FindBuildingData(BuildingType buildingType)
    {
        return null;
    }

    /// <summary>
    /// A tower click toggles its upgrade sub-panel. A visible sub-panel is hidden; a hidden one is
    /// shown only when FindBuildingData returns data for that building type.
    /// </summary>
    void OnClick(GameObject go)
    {
        if(go.name=="DefenceTower")
        {
            temp = go.transform.FindChild("ShowUpgrade").gameObject;
            if (temp.activeSelf)
            {
                temp.SetActive(false);
            }
            else if (FindBuildingData(BuildingType.BUILDING_TYPE_ARROW) != null)
            {
                temp.SetActive(true);
            }
        }
        else if(go.name=="Tower")
        {
            gameGlobal.g_mainUI.hide();
            gameGlobal.g_BuildingTower.show();
        }
        else if(go.name=="PetTowwer")
        {
            temp = go.transform.FindChild("PetShowUpgrade").gameObject;
            if (temp.activeSelf)
            {
                temp.SetActive(false);
            }
            else if (FindBuildingData(BuildingType.BUILDING_TYPE_PET) != null)
            {
                temp.SetActive(true);
            }
        }
        else if (go.name == "LevelUp")
        {
            // LevelUp sits at Tower/ShowUpgrade/LevelUp, so going up two parents reaches the
            // tower. Its name picks the type: DefenceTower gives ARROW, Tower gives CITY,
            // PetTowwer gives PET.
            Transform parentNode = go.transform.parent.parent;

            if (parentNode.name == "DefenceTower")
            {
                BuildDto dto = FindBuildingData(BuildingType.BUILDING_TYPE_ARROW);
                if (dto != null)
                {
                    // The popup is given the dto, refreshed from it, then shown. The three
                    // branches differ only in building type.
                    towerPopUpPanel.currentBuildDto = dto;
                    towerPopUpPanel.Update(dto);
                    towerPopUpPanel.SetActive(true);
                }
            }
            else if (parentNode.name == "Tower")
            {
                BuildDto dto = FindBuildingData(BuildingType.BUILDING_TYPE_CITY);
                if (dto != null)
                {
                    towerPopUpPanel.currentBuildDto = dto;
                    towerPopUpPanel.Update(dto);
                    towerPopUpPanel.SetActive(true);
                }

            }
            else if (parentNode.name == "PetTowwer")
            {
                BuildDto dto = FindBuildingData(BuildingType.BUILDING_TYPE_PET);
                if (dto != null)
                {
                    towerPopUpPanel.currentBuildDto = dto;
                    towerPopUpPanel.Update(dto);
                    towerPopUpPanel.SetActive(true);
                }

            }
        }
        else if (go.name == "Recruit") //宠物工会点击后切换到宠物招募界面
        {
            gameGlobal.g_mainUI.hide();
            gameGlobal.g_recruitPetUI.show();
        }
        
    }
    #endregion

    public static void LoadPetMessage()
    {
    }

    void OnDisable()
    {
    }
}
