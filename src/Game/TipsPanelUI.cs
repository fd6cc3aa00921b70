/*
 * Shows one of six tip panels according to the tip type. When an opener is passed, that screen is
 * hidden while the tip is up and restored on close. Init must run before SetData, because SetData
 * first hides every panel. The pet type activates its panel and returns without calling show;
 * every other type ends in show.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;

/// <summary>
/// 物品、宠物、技能的提示界面：按提示类型显示对应的面板
/// </summary>
public class TipsPanelUI : UIBass
{
    public TipsPetPanel m_petPanel;
    public TipsPetWeaponPanel m_petWeaponPanel;
    public TipsPlayerWeaponPanel m_playerWeaponPanel;
    public TipsPetSkillPanel m_petSkillPanel;
    public TipsMaterialPanel m_materialPanel;
    public TipsStonePanel m_stonePanel;

    //打开提示前的界面，提示显示时隐藏，关闭时恢复
    private GameObject m_lastObj;

    /// <summary>
    /// 初始化各个面板
    /// </summary>
    public void Init()
    {
        m_petPanel = new TipsPetPanel();
        m_petPanel.Init(transform);
        m_petWeaponPanel = new TipsPetWeaponPanel();
        m_petWeaponPanel.Init(transform);
        m_playerWeaponPanel = new TipsPlayerWeaponPanel();
        m_playerWeaponPanel.Init(transform);
        m_petSkillPanel = new TipsPetSkillPanel();
        m_petSkillPanel.Init(transform);
        m_materialPanel = new TipsMaterialPanel();
        m_materialPanel.Init(transform);
        m_stonePanel = new TipsStonePanel();
        m_stonePanel.Init(transform);
        // Every panel starts hidden, so SetData only has to turn on the one it needs.
        HideAllPanel();

        UIEventListener.Get(transform.FindChild("CloseButton").gameObject).onClick += OnClick;
    }

    public void SetData(TipsType type, object data)
    {
        SetData(type, data, null);
    }

    /// <summary>
    /// 设置提示内容并显示
    /// </summary>
    /// <param name="type">提示类型</param>
    /// <param name="data">配置id或物品数据</param>
    /// <param name="lastObj">打开提示的界面</param>
    public void SetData(TipsType type, object data, GameObject lastObj)
    {
        HideAllPanel();
        // Replaced on each call; show hides it, and hide reactivates it and then clears it.
        m_lastObj = lastObj;
        switch (type)
        {
            case TipsType.TIPS_TYPE_PET_PANEL:
                m_petPanel.m_panelTran.gameObject.SetActive(true);
                if (data is PetMoudleData)
                {
                    // Pet data can come as a PetMoudleData, whose ID is used, or as a boxed int
                    // id.
                    m_petPanel.SetData(((PetMoudleData)data).ID);
                }
                else
                {
                    m_petPanel.SetData((int)data);
                }
                //宠物模型加载完成后显示
                return;
            case TipsType.TIPS_TYPE_PET_WEAPON_PANEL:
                // Data that isn't a pet equipment object falls back to the material panel and is
                // read as an item or as an int config id.
                if (data is PetEquipmentDto)
                {
                    m_petWeaponPanel.SetData((PetEquipmentDto)data);
                    m_petWeaponPanel.m_panelTran.gameObject.SetActive(true);
                }
                else
                {
                    ShowMaterial(data);
                }
                break;
            case TipsType.TIPS_TYPE_PLAYER_WEAPON_PANEL:
                if (data is ItemDto)
                {
                    m_playerWeaponPanel.SetData((ItemDto)data);
                    m_playerWeaponPanel.m_panelTran.gameObject.SetActive(true);
                }
                else
                {
                    ShowMaterial(data);
                }
                break;
            case TipsType.TIPS_TYPE_PET_SKILL_PANEL:
                m_petSkillPanel.SetData(((SkillMoudleData)data).id, false);
                m_petSkillPanel.m_panelTran.gameObject.SetActive(true);
                break;
            case TipsType.TIPS_TYPE_PLAYER_STONE_PANEL:
            // Player and pet stones share one panel, and both need a boxed int id; every unlisted
            // type below shows the material panel.
            case TipsType.TIPS_TYPE_PET_STONE_PANEL:
                m_stonePanel.SetData((int)data);
                m_stonePanel.m_panelTran.gameObject.SetActive(true);
                break;
            default:
                ShowMaterial(data);
                break;
        }
        show();
    }

    private void ShowMaterial(object data)
    {
        // An ItemDto gives its config id; anything else is unboxed as an int.
        int id = data is ItemDto ? ((ItemDto)data).itemconfigId : (int)data;
        m_materialPanel.SetData(id);
        m_materialPanel.m_panelTran.gameObject.SetActive(true);
    }

    private void HideAllPanel()
    {
        m_petPanel.m_panelTran.gameObject.SetActive(false);
        m_petWeaponPanel.m_panelTran.gameObject.SetActive(false);
        m_playerWeaponPanel.m_panelTran.gameObject.SetActive(false);
        m_petSkillPanel.m_panelTran.gameObject.SetActive(false);
        m_materialPanel.m_panelTran.gameObject.SetActive(false);
        m_stonePanel.m_panelTran.gameObject.SetActive(false);
    }

    public override void show()
    {
        if (m_lastObj != null)
        {
            m_lastObj.SetActive(false);
        }
        gameObject.SetActive(true);
    }

    public override void hide()
    {
        gameObject.SetActive(false);
        HideAllPanel();
        // The opener is restored once and then forgotten, so a later hide doesn't reactivate it
        // again.
        if (m_lastObj != null)
        {
            m_lastObj.SetActive(true);
            m_lastObj = null;
        }
    }

    private void OnClick(GameObject go)
    {
        if (go.name.Equals("CloseButton"))
        {
            hide();
        }
    }

    /// <summary>
    /// 在图标位置放上物品图标
    /// </summary>
    public static void SetItemIcon(Transform iconTran, int itemConfigId)
    {
        // Only the first child is removed, and Destroy takes effect at frame end, so the old icon
        // still exists under iconTran for the rest of this frame.
        if (iconTran.childCount != 0)
        {
            Object.Destroy(iconTran.GetChild(0).gameObject);
        }
        UIAtlas atlas;
        string spriteName;
        GameObject obj = gameGlobal.g_IconData.GetData(IconType.Item, itemConfigId, out atlas, out spriteName);
        // Clones the object that GetData returns as a fresh icon, then sets its sprite from the
        // atlas and sprite name that GetData filled in.
        GameObject objTemp = Object.Instantiate(obj) as GameObject;
        UISprite sprite = objTemp.transform.FindChild("Sprite").GetComponent<UISprite>();
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        objTemp.transform.parent = iconTran;
        // Setting parent keeps world position and scale, so local position and scale are reset to
        // place the icon at the slot's origin at its natural size.
        objTemp.transform.localPosition = Vector3.zero;
        objTemp.transform.localScale = Vector3.one;
    }
}
