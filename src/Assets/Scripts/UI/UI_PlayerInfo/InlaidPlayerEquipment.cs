/*
 * Drives an equipment gem-inlay panel and a few small player-info views. InlaidPlayerEquipment
 * adds four hole widgets from a prefab. Update loads the equipment's id and hole count, clears the
 * selection and redraws every slot through ShowEquimentGem. Clicking a hole records it as the
 * selected seat, but only if that hole is open. Confirming the Show dialog's Yes sends a mosaic
 * request for that seat with the item chosen in the dress-up UI. The other classes fill labels and
 * sprites for equipment details, the player header and a skill cell.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the hole count and selected seat between Update and the clicks, so Update must run before
/// a hole click or the confirm button can do anything.
/// </summary>
public class InlaidPlayerEquipment : UIParent
{

    /// <summary>
    /// Number of open holes on the current equipment, or 0 when Update got no equipment. It limits
    /// which hole clicks are accepted and is the first slot HideGem turns to the empty state.
    /// </summary>
    private int m_holeCount;
    /// <summary>
    /// 0 means no seat is chosen, and InlaidGem sends nothing while it is 0. Update resets it to 0
    /// each time.
    /// </summary>
    public int m_iSelectHoleIndex = 0;// 当前孔位索引 1~4

    private GemItems gemItems;
    private GemDetailItems gemDetailItems;
    private PlayerEquipItemDetail equipItemDetail;

    private GameLogical.ItemMoudleData data;
    private GameLogical.BuffMoudleData buffdata;

    private GameObject m_Prefab, m_Parent;

    Transform m_Show, m_Yes, m_No;
    private UILabel m_Lable;

    GameObject ChooseGem;
    GameObject InlaidButton;

    /// <summary>
    /// Set to an empty string when Update receives null.
    /// </summary>
    private string m_EquimentId;       // 当前镶嵌的装备id

    common.DictionaryData dic;
    int m_CurrentGemHold = 0;
    /// <summary>
    /// The Show dialog is found three levels above parent, and Yes, No and Label are looked up
    /// inside it. The four prefab copies are added under parent before GemDetailItems is built from
    /// that same parent, so they already exist as its children at that point.
    /// </summary>
    public InlaidPlayerEquipment(Transform parent)
        : base(parent.gameObject)
    {

        m_Parent = parent.gameObject;

        //得到镶嵌装备界面
        m_Show = parent.parent.parent.FindChild("Show");
        m_Yes = m_Show.FindChild("Yes");
        m_No = m_Show.FindChild("No");
        m_Lable = m_Show.FindChild("Label").GetComponent<UILabel>();
        //装备信息下拉
        equipItemDetail = new PlayerEquipItemDetail(parent.parent);
        InlaidButton = parent.parent.parent.FindChild("GemPack/Button").gameObject;

        //镶嵌装备界面限制
        m_Prefab = gameGlobal.g_PlayerInfoUI.m_objList["HoldList"] as GameObject;
        // The names GemDetailItem1 to GemDetailItem4 given here are what OnClick matches on, so
        // changing them stops hole selection.
        for (int i = 0; i < 4; i++)
        {
            GameObject gem;
            gem = NGUITools.AddChild(m_Parent, m_Prefab);
            gem.name = "GemDetailItem" + (i + 1);
            UIEventListener.Get(gem).onClick += OnClick;
        }
        // The dialog starts hidden; both Yes and No hide it again after a click.
        m_Show.gameObject.SetActive(false);
        gemDetailItems = new GemDetailItems(parent);

        // Asks the UIGrid to lay out the four newly added children.
        parent.GetComponent<UIGrid>().repositionNow = true;
        // The GemPack button shares OnClick with the holes and is told apart by its name,
        // "Button".
        UIEventListener.Get(InlaidButton).onClick += OnClick;

        UIEventListener.Get(m_Yes.gameObject).onClick += YesOnClick;
        UIEventListener.Get(m_No.gameObject).onClick += NoOnClick;
    }
    /// <summary>
    /// With null data the hole count becomes 0, so ShowEquimentGem takes the branch that never
    /// reads data and shows all four slots empty.
    /// </summary>
    public void Update(GameLogical.PlayerEquipmentDto data)
    {
       
        //镶嵌装备界面
        if (data != null)
        {
            m_EquimentId = data.itemDto.id;
            m_holeCount = data.itemDto.hole;
        }
        else
        {
            m_EquimentId = string.Empty;
            m_holeCount = 0;
        }


        // Hides every hole's selection icon so that no stale highlight survives a change of
        // equipment.
        for (int i = 0; i < 4; i++)
        {
            gemDetailItems.GetGemDetailItem(i).IconButtom.gameObject.SetActive(false);
        }
        m_iSelectHoleIndex = 0;

        //更新镶嵌宝石的装备属性
        ShowEquimentGem(data);
       
    }
    /// <summary>
    /// The dialog is hidden even when InlaidGem returns early without sending.
    /// </summary>
    void YesOnClick(GameObject go)
    {
        //发送镶嵌宝石的消息          
        InlaidGem();
        m_Show.gameObject.SetActive(false);
    }

    void NoOnClick(GameObject go)
    {
        m_Show.gameObject.SetActive(false);
    }
    /// <summary>
    /// A hole click selects hole n only when n is no greater than m_holeCount, and then shows only
    /// that hole's IconButtom. For example, with m_holeCount 2, clicking GemDetailItem3 changes
    /// nothing and the earlier selection stays.
    /// </summary>
    void OnClick(GameObject go)
    {
        if (go.name.Equals("Button"))
        {
            int m_currentItem = gameGlobal.g_PlayerInfoUI.playerDressUpUI.m_dressUplistNum;
        }
        else if (go.name.Equals("GemDetailItem1"))
        {

            // With no holes, a click on the first hole clears all four icons and resets the
            // selection to 0.
            if (m_holeCount == 0)
            {
                m_iSelectHoleIndex = 0;
                gemDetailItems.GemDetailItem1.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem2.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem3.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem4.IconButtom.gameObject.SetActive(false);
            }
            else if (m_holeCount >= 1)
            {
                m_iSelectHoleIndex = 1;

                gemDetailItems.GemDetailItem1.IconButtom.gameObject.SetActive(true);
                gemDetailItems.GemDetailItem2.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem3.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem4.IconButtom.gameObject.SetActive(false);
            }
        }
        else if (go.name.Equals("GemDetailItem2"))
        {

            if ( m_holeCount >= 2)
            {
                m_iSelectHoleIndex = 2;

                gemDetailItems.GemDetailItem1.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem2.IconButtom.gameObject.SetActive(true);
                gemDetailItems.GemDetailItem3.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem4.IconButtom.gameObject.SetActive(false);
            }

        }
        else if (go.name.Equals("GemDetailItem3"))
        {
            if ( m_holeCount >= 3)
            {

                m_iSelectHoleIndex = 3;

                gemDetailItems.GemDetailItem1.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem2.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem3.IconButtom.gameObject.SetActive(true);
                gemDetailItems.GemDetailItem4.IconButtom.gameObject.SetActive(false);

            }
        }
        else if (go.name.Equals("GemDetailItem4"))
        {
            // The fourth hole needs a hole count of exactly 4.
            if (m_holeCount == 4)
            {
                m_iSelectHoleIndex = 4;

                gemDetailItems.GemDetailItem1.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem2.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem3.IconButtom.gameObject.SetActive(false);
                gemDetailItems.GemDetailItem4.IconButtom.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 宝石界面镶嵌信息
    /// </summary>
    public void ShowEquimentGem(GameLogical.PlayerEquipmentDto data)
    {
        common.DictionaryData dic = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(65, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;

        SetGem(0);
        if (m_holeCount != 0)
        {
            if (data.itemDto.mosaicItemList.Count != 0)
            {
                int index = 0;
                for (int j = 0; j < data.itemDto.mosaicItemList.Count; j++)
                {
                    Debug.Log(data.itemDto.mosaicItemList[j].seat);
                    // 第几个宝石槽
                    switch (data.itemDto.mosaicItemList[j].seat)
                    {
                        case 1: index = 1; break;
                        case 2: index = 2; break;
                        case 3: index = 3; break;
                        case 4: index = 4; break;
                    }
                    //当前宝石
                    GameLogical.ItemMoudleData itemdata = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(data.itemDto.mosaicItemList[j].itemConfigId, common.CsvType.CSV_TYPE_ITEM) as GameLogical.ItemMoudleData;

                    // In a filled slot, Mid (here) and Null (below) are hidden so that only the
                    // icon and value label show.
                    gemDetailItems.GetGemDetailItem(index - 1).Mid.gameObject.SetActive(false);

                    UIAtlas atlas; string spriteName;
                   // Resolves the gem's atlas and sprite name from its item config id.
                   gameGlobal.g_IconData.GetData(IconType.Item, data.itemDto.mosaicItemList[j].itemConfigId, out atlas, out spriteName);

                   // The label text comes from GetGemVaule, so it depends on the gem's detalType.
                   gemDetailItems.GetGemDetailItem(index - 1).dodgeLabel.text = GetGemVaule(data.itemDto.mosaicItemList[j].itemConfigId).ToString();
                   gemDetailItems.GetGemDetailItem(index - 1).dodgeLabel.gameObject.SetActive(true);
                   gemDetailItems.GetGemDetailItem(index - 1).Icon.gameObject.SetActive(true);
                   gemDetailItems.GetGemDetailItem(index - 1).Icon.atlas = atlas;
                   gemDetailItems.GetGemDetailItem(index - 1).Icon.spriteName = spriteName;
                   gemDetailItems.GetGemDetailItem(index - 1).Null.gameObject.SetActive(false);
                 

                }
                // Runs after the loop so that slots past the hole count end up Null, whatever the
                // loop did to them.
                HideGem(m_holeCount);
            }
            else
            {
                HideGem(m_holeCount);
            }

        }
        else
        {
            HideGem(0);
        }
    }

    /// <summary>
    /// Puts slots from index through 3 into the empty state. An index of 0 covers all four slots;
    /// an index of 4 touches none.
    /// </summary>
    void HideGem(int index)
    {
        for (int i = index; i < 4; i++)
        {
            gemDetailItems.GetGemDetailItem(i).dodgeLabel.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Mid.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Icon.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Null.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// The reverse visibility pattern: only Mid stays on. It is called with 0 so that every slot is
    /// reset before gems are drawn.
    /// </summary>
    void SetGem(int index)
    {

        for (int i = index; i < 4; i++)
        {
            gemDetailItems.GetGemDetailItem(i).dodgeLabel.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Mid.gameObject.SetActive(true);
            gemDetailItems.GetGemDetailItem(i).Icon.gameObject.SetActive(false);
            gemDetailItems.GetGemDetailItem(i).Null.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 镶嵌宝石的界面信息
    /// </summary>
    public void InlaidGem()
    {
        if (m_holeCount == 0)
        {
            return;
        }


        if (m_iSelectHoleIndex == 0)
        {
            return;
        }

        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["equipmentId"] = m_EquimentId;
        _params["seat"] = m_iSelectHoleIndex;

        int m_currentItem = gameGlobal.g_PlayerInfoUI.playerDressUpUI.m_currentItem;
        // Uses m_currentItem as an index into itemList, so that selection must point at a valid
        // entry when Yes is pressed.
        _params["itemId"] = gameGlobal.g_PlayerInfoUI.playerDressUpUI.itemList[m_currentItem].id;
       
       
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PLAYER_EQUIPEMNT_MOSAIC, _params);
    }

    /// <summary>
    /// Builds the display text for a gem. It overwrites the data and buffdata fields on every call.
    /// Stat types read a field of the item config. Drop-rate types read the buff argument split on
    /// '#': values[0], or values[1] for 7004. For example, an argument of "5#10" with type 7004
    /// gives "伤害    +10". Cases that read values need the item's buffer to be something other than
    /// -1, and an unlisted type returns an empty string.
    /// </summary>
    string GetGemVaule(int GemID)
    {
        string[] values = null ;
        // Placed between the label and the number in every case.
        var plusSeparator = "    +";
        string str = string.Empty;
        data = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(GemID, common.CsvType.CSV_TYPE_ITEM) as GameLogical.ItemMoudleData;
        if (data.buffer != -1)
        {
           // The buff config is loaded only when the item names one; -1 means none.
           buffdata = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(data.buffer, common.CsvType.CSV_TYPE_BUFF) as GameLogical.BuffMoudleData;
           values = buffdata.argument.Split('#');
        }
        switch (data.detalType)
        {
            case 7001:
                str = "攻击" + plusSeparator + data.attack;
                break;
            case 7002:
                str = "暴击" + plusSeparator + data.heavy;
                break;
            case 7003:
                str = "提升英雄经验掉率" + plusSeparator + values[0];
                break;
            case 7004:
                str = "伤害" + plusSeparator + values[1];
                break;
            case 7005:
                str = "提升游戏币掉率" + plusSeparator + values[0];
                break;
            case 7006:
                str = "宠物掉率" + plusSeparator+ values[0];
                break;
            case 7007:
                str = "橙色宠物掉率"+  plusSeparator  + values[0];
                break;
            case 7008:
                str = "紫色宠物掉率"+ plusSeparator + values[0];
                break;
            case 7009:
                str = "蓝色宠物掉率"+ plusSeparator+ values[0];
                break;
            case 7010:
                str = "材料掉率"+ plusSeparator+ values[0];
                break;
            case 7011:
                str = "英雄宝石掉率"+ plusSeparator + values[0];
                break;
            case 7012:
                str = "宠物宝石掉率"+ plusSeparator + values[0];
                break;
            case 7013:
                str = "英雄装扮掉率"+ plusSeparator + values[0];
                break;
            case 7014:
                str = "命中" + plusSeparator + data.precision;
                break;
            case 7015:
                str = "水属性" +  plusSeparator + data.water;
                break;
            case 7016:
                str =   "火属性" +  plusSeparator + data.fire;
                break;
            case 7017:
                str = "地属性" +  plusSeparator + data.land;
                break;
            case 7018:
                str = "暗属性" + plusSeparator + data.dark;
                break;
            case 7019:
                str = "光属性" +  plusSeparator + data.light;
                break;
            case 7020:
                str = "风掉率" + plusSeparator + data.wind;
                break;
        }
        return str;
    }

    
}	///<summary>
/// 装备信息下拉
/// </summary>

public class PlayerEquipItemDetail
{
    private UILabel Text1, Text2;
    /// <summary>
    /// Finds the two labels under the given parent by name.
    /// </summary>
    public PlayerEquipItemDetail(Transform parent)
    {
        Text1 = parent.FindChild("DataGerm1d").GetComponent<UILabel>();
        Text2 = parent.FindChild("DataGerm2d").GetComponent<UILabel>();
    }

    /// <summary>
    /// Null data shows "0" in both labels; otherwise they show the item name and "lv." followed by
    /// its use level.
    /// </summary>
    public void Update(GameLogical.PlayerEquipmentDto data)
    {
        if (data == null)
        {
            Text1.text = "0";
            Text2.text = "0";
        }
        else
        {
            Text1.text = data.itemDto.itemName;
            Text2.text = "lv." + data.itemDto.useLv;
        }

    }
}	///<summary>
/// 玩家属性
/// </summary>
public class PlayerData
{
    
    #region 属性

    private UILabel PlayerLevel, PlayerName, PlayerProfession;
    private UISprite PlayerIcon;
    private UISlider BloodBar;

    #endregion
    /// <summary>
    /// Each part is found by child name, so renaming the children in the prefab breaks the lookup.
    /// </summary>
    public PlayerData(Transform parent)
    {
        PlayerLevel = parent.FindChild("PlayerLevel").GetComponent<UILabel>();
        PlayerName = parent.FindChild("PlayerName").GetComponent<UILabel>();
        PlayerProfession = parent.FindChild("PlayerProfession").GetComponent<UILabel>();
        PlayerIcon = parent.FindChild("PlayerIcon").GetComponent<UISprite>();
        BloodBar = parent.FindChild("BloodBar").GetComponent<UISlider>();

    }
    /// <summary>
    /// Fills only the level, the name and the portrait. The portrait sprite name is read from the
    /// resource table row whose id is the player's figureurl.
    /// </summary>
    public void Update(GameLogical.GameEnitity.PlayerDto playerDto)
    {
        PlayerLevel.text = "lv." + playerDto.lv;
        PlayerName.text = playerDto.name;

        GameLogical.ResourceMoudleData resure = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(playerDto.figureurl, common.CsvType.CSV_TYPE_RESOUCE) as GameLogical.ResourceMoudleData;
        PlayerIcon.spriteName = resure.name;
    }
}	/// <summary>
/// Player info skill item.
/// 装备技能物品
/// </summary>
public class PlayerInfoSkillItem : UIParent
{
    UILabel Level;
    UISprite SkillSprite, ChooseIcon, Fight, Up;
    Transform go;

    /// <summary>
    /// The select, in-battle and upgrade overlays start hidden and are turned on later by Update or
    /// never.
    /// </summary>
    public PlayerInfoSkillItem(Transform parent)
        : base(parent.gameObject)
    {
        Level = parent.FindChild("GameObject/Level").GetComponent<UILabel>();
        SkillSprite = parent.FindChild("CommonSkillItem/Icon").GetComponent<UISprite>();
        ChooseIcon = parent.FindChild("GameObject/ChooseIcon").GetComponent<UISprite>();
        Fight = parent.FindChild("CommonSkillItem/fight").GetComponent<UISprite>();
        Up = parent.FindChild("GameObject/Up").GetComponent<UISprite>();
        go = parent;
        ChooseIcon.enabled = false;
        Fight.enabled = false;
        Up.enabled = false;

    }
    public void OnSelect()
    {
    }

    public void OnLeave()
    {
        ChooseIcon.enabled = false;
    }

    /// <summary>
    /// true shows the skill sprite; false hides it and clears the level text.
    /// </summary>
    public void SetNull(bool isNull)
    {
        if (!isNull)
        {
            Level.text = string.Empty;
        }
        SkillSprite.enabled = isNull;
    }

    /// <summary>
    /// Starts each call from the unlocked look: full color and the label at x 20. This matters
    /// because cells are reused across skills.
    /// </summary>
    public void Update(GameLogical.GameEnitity.PlayerSkillDto playerSkillDto)
    {

        GameLogical.SkillMoudleData SkillResource = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(playerSkillDto.skillConfigId, common.CsvType.CSV_TYPE_SKILL) as GameLogical.SkillMoudleData;
        Level.text = "lv." + SkillResource.level;
        SkillSprite.color = new Color(1, 1, 1);
        Level.transform.localPosition = new Vector3(20, -38, 0);

        UIAtlas atlas; string spriteName;
        gameGlobal.g_IconData.GetData(IconType.Skill, playerSkillDto.skillConfigId, out atlas, out spriteName);
        SkillSprite.atlas = atlas;
        SkillSprite.spriteName = spriteName;
        // The fight marker is switched both on and off here, so it follows the data on every call.
        if (playerSkillDto.isFight == 1)
        {
            Fight.enabled = true;
        }
        else { Fight.enabled = false; }

        // A locked skill is dimmed to 0.2 grey. Its level text becomes the skill's limitLevel
        // followed by dictionary entry 156, and the label moves to x 0.
        if (playerSkillDto.isOpen == 0)
        {

            common.DictionaryData dic = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(156, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
            SkillSprite.color = new Color(0.2f, 0.2f, 0.2f);
            Level.text = SkillResource.limitLevel + dic.str;
            Level.transform.localPosition = new Vector3(0, -38, 0);
        }

        // The upgrade arrow is enabled only when the player has skill points and the skill is
        // flagged upgradable.
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.skillPoint > 0)
        {
            if (playerSkillDto.isUpgradelv == 1)
            {
                Up.enabled = true;
            }
        }
    }

    /// <summary>
    /// Loads the upgrade effect prefab, triggers the PowerUpshow animation and spawns the effect as
    /// a child of this cell, 0.5 back on z. It then plays the "effect" clip on the effect's
    /// "creature" child and the UI_strengthen sound.
    /// </summary>
    public void EffectUpgrade()
    {
        GameObject resobj = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect 1");
        AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();
        Debug.Log(resobj.name);
        GameObject go2 = GameObject.Instantiate(resobj) as GameObject;
        go2.transform.parent = go;
        go2.transform.localPosition = new Vector3(0, 0, -0.5f);
        // Resets the scale so the effect is not resized by the parent reassignment.
        go2.transform.localScale = new Vector3(1, 1, 1);
        go2.transform.FindChild("creature").gameObject.animation.Play("effect");

        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");
    }

}	
