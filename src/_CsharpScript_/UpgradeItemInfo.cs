/*
 * Drives the equipment strengthening screen: shared selection state, one equipment-slot cell, a
 * stat panel that counts numbers upward, and the screen controller that sends strengthen requests.
 * EquipmentStrengthen.Update passes the strengthened and previous equipment records to two
 * EquipmentUpItem panels. The "before" panel starts at the old totals and steps toward the new
 * ones each time the controller's update(float) calls UpdateDeltTime. The strengthen buttons send
 * PET_EQUIPMENT_STRONG with a count of 1 or 10 and disable their own collider until a callback
 * restores it. The slot index stored in EquipStrCommon.equipSelectIndex selects the entry in the
 * data center's curSelectPet.equipmentDtoList.
 */
using System.Collections.Generic;
using UnityEngine;

using System;


/// <summary>
/// 装备强化界面的一些公共数据
/// </summary>
public class EquipStrCommon
{
    // 当前选中的布阵位置
    public GameLogical.GameEnitity.PetBaseInfoDto index;
    // 道具的id
    public GameLogical.ItemDto gemID;
    // 选择的装备
    public GameLogical.GameEnitity.PetEquipmentDto selectEquip;
    // 选择的装备的下标
    public int equipSelectIndex;
    // 选中的精灵对象
    public GameLogical.GameEnitity.PetBaseInfoDto selectedPet
    {
        // selectedPet has no storage of its own; it reads and writes the index field, so both
        // names always refer to the same pet.
        get { return index; }
        set { index = value; }
    }
    // 精灵对象列表
    public List<GameLogical.GameEnitity.PetBaseInfoDto> selectedPets { get; set; }
}

#region 强化界面的“装备Item” 原来名为：UpgradeItem -> EquipmentItem
/// <summary>
/// Wraps one equipment slot; every child is located by path under the slot transform, so those
/// paths must exist in the prefab.
/// </summary>
public class EquipmentItem : UIParent
{
    private UILabel Level;

    // 表示这个位置上的装备，如果没有装则显示小锁图片 该图片默认情况下是隐藏的
    private UISprite Icon;
    // 装备框通常是灰色的，如果有装备则改变为其他颜色（金，紫，蓝，绿）
    private UISprite Background;

    // 方法栏上的查看按钮
    public GameObject Button;
    // 装备格子开启所需等级提示
    public UILabel equipGridTips;

    // 装备的图片
    public UISprite image;
    public Transform parent;
    /// <summary>
    /// Level is repositioned and restyled here, and the lock icon and open-level tip start hidden.
    /// Both are hidden with SetActive, which leaves their components' enabled flags unchanged.
    /// </summary>
    public EquipmentItem(Transform parent)
        : base(parent.gameObject)
    {
        this.parent = parent;
        Level = parent.FindChild("CommonObjectItem/Level").GetComponent<UILabel>();
        Level.transform.localPosition = new Vector3(44.62312f, 37.6434f, 0f);
        Level.fontSize = 22;
        Level.depth = 12;
        Icon = parent.FindChild("CommonObjectItem/lock").GetComponent<UISprite>();
        Icon.gameObject.SetActive(false);
        Background = parent.FindChild("CommonObjectItem/Frame").GetComponent<UISprite>();
        Button = parent.FindChild("Button").gameObject;
        equipGridTips = parent.FindChild("CommonObjectItem/openlv").GetComponent<UILabel>();
        equipGridTips.gameObject.SetActive(false);
        image = parent.FindChild("CommonObjectItem/Sprite").GetComponent<UISprite>();
    }

    /// <summary>
    /// Reads the lock sprite component's enabled flag, not its GameObject's active state, so the
    /// constructor's SetActive(false) does not change this value.
    /// </summary>
    public bool hasItem
    {
        get { return Icon.enabled; }
    }

    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto, bool isBefore)
    {
        SetItem();
        // The level shown is lv when isBefore is true and lv + 1 otherwise: for lv 4 that gives
        // "+4" or "+5", after a green color tag.
        Level.text = "[00ff00]+" + (petEquipmentDto.lv + (isBefore ? 0 : 1));
    }

    public void OnSelect()
    {
    }

    public void OnLeave()
    {
    }

    /// <summary>
    /// Shows an equipment the slot doesn't hold: gray background, quality frame and the item icon.
    /// On the equip page it also turns off the toggle, the collider and the Choice marker so the
    /// slot can't be picked.
    /// </summary>
    public void SetNoItemEffect(GameLogical.GameEnitity.PetEquipmentDto equip)
    {
        Level.text = UICommon.colorString[1] + "+" + equip.lv;
        Background.color = Color.gray;
        CommonFunction.SetFrame(Background, equip.quality);
        string spriteName;
        UIAtlas atlas;
        gameGlobal.g_IconData.GetData(IconType.Item, equip.itemconfigId, out atlas, out spriteName);
        image.atlas = atlas;
        image.spriteName = spriteName;
        image.gameObject.SetActive(true);
        UIToggle toggle = parent.gameObject.GetComponent<UIToggle>();
        if (toggle != null && AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage == GameLogical.GameDataCenter.ShowPageType.EquipPage)
        {
            toggle.enabled = false;
            parent.gameObject.GetComponent<BoxCollider>().enabled = false;
            parent.FindChild("CommonObjectItem/Choice").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Restores a held equipment's look with a white background, frame and icon. Where a UIToggle
    /// exists, it re-enables the toggle and the collider.
    /// </summary>
    public void SetActive(GameLogical.GameEnitity.PetEquipmentDto equip)
    {
        Background.color = Color.white;
        CommonFunction.SetFrame(Background, equip.quality);
        Level.text = UICommon.colorString[1] + "+" + equip.lv;
        image.gameObject.SetActive(true);
        string spriteName;
        UIAtlas atlas;
        gameGlobal.g_IconData.GetData(IconType.Item, equip.itemconfigId, out atlas, out spriteName);
        image.atlas = atlas;
        image.spriteName = spriteName;
        UIToggle toggle = parent.gameObject.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.enabled = true;
            parent.gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// 显示查看按钮
    /// </summary>
    public void ShowLookOverButton()
    {
        Button.SetActive(true);
    }

    /// <summary>
    /// 设置装备图标的状态
    /// </summary>
    public void SetItem()
    {
        // When the lock sprite is enabled nothing changes. Otherwise the lock is grayed and the
        // frame set to white.
        if (Icon.enabled)
        {
            return;
        }

        Icon.color = Color.gray;
        Background.color = Color.white;
    }

    /// <summary>
    /// index is a position in the current pet's equipment list. With a count of 3, an index of 3 or
    /// -1 only logs and returns, leaving the slot's labels as they were.
    /// </summary>
    public void SetEquipInfo(int index)
    {
        GameLogical.GameEnitity.PetDto tempPet = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;

        if (index < 0 || index >= tempPet.equipmentDtoList.Count)
        {
            Debug.Log("this seat has not equip");
            return;
        }

        GameLogical.GameEnitity.PetEquipmentDto tempEquip = tempPet.equipmentDtoList[index];
        Level.text = UICommon.colorString[1] + "+" + tempEquip.lv;
        Icon.color = Color.white;
        Background.color = Color.white;
        CommonFunction.SetFrame(Background, tempEquip.quality);
        UIToggle toggle = parent.gameObject.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.enabled = true;
        }
    }
}

#endregion

#region EquipmentUpItem 
/// <summary>
/// 强化界面的强化物品
/// 注意命名风格，一般来说，如果是按照Unity界面来的方法采用小写开头的驼峰命名法
/// </summary>
public class EquipmentUpItem
{
    /// <summary>
    /// Per-tick step sizes for the counting animation. They start at 1 and are recomputed on every
    /// Update.
    /// </summary>
    private int attackDelt = 1;
    private int bloodDelt = 1;
    private UILabel AttackLabel;
    private UILabel BloodLabel;
    private UILabel MagicLabel;

    /// <summary>
    /// "Be" holds the value currently displayed and "Af" the target. The Fi flags mark whether
    /// attack and blood are still counting.
    /// </summary>
    private int attackBe;
    private int bloodBe;
    private int attackAf;
    private int bloodAf;
    private bool bloodFi;
    private bool attackFi;

    public EquipmentUpItem(Transform parent)
    {
        AttackLabel = parent.FindChild("AttackLabel").GetComponent<UILabel>();
        BloodLabel = parent.FindChild("BloodLabel").GetComponent<UILabel>();
        MagicLabel = parent.FindChild("MagicLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// Totals are the base plus strengthened values. With a null oldEquip the new record stands in
    /// for it, so before and after totals match. The before panel shows the old totals and targets
    /// the new ones. The after panel adds each record's nextStrong values and writes its targets
    /// straight to the labels.
    /// </summary>
    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto, GameLogical.GameEnitity.PetEquipmentDto oldEquip, bool isBefore)
    {
        bloodFi = true;
        attackFi = true;
        int aAttack = petEquipmentDto.attack + petEquipmentDto.strongAttack;
        int aBlood = petEquipmentDto.hp + petEquipmentDto.strongHp;

        if (oldEquip == null)
        {
            oldEquip = petEquipmentDto;
        }

        int bAttack = oldEquip.attack + oldEquip.strongAttack;
        int bBlood = oldEquip.hp + oldEquip.strongHp;

        if (isBefore)
        {
            attackBe = bAttack;
            bloodBe = bBlood;
            attackAf = aAttack;
            bloodAf = aBlood;
            AttackLabel.text = attackBe.ToString();
            BloodLabel.text = bloodBe.ToString();
        }
        else
        {
            attackBe = bAttack + oldEquip.nextStrongAttack;
            bloodBe = bBlood + oldEquip.nextStrongHp;
            attackAf = aAttack + petEquipmentDto.nextStrongAttack;
            bloodAf = aBlood + petEquipmentDto.nextStrongHp;
            AttackLabel.text = attackAf.ToString();
            BloodLabel.text = bloodAf.ToString();
        }

        // Integer division keeps a run to about 30 ticks. A blood rise from 100 to 190 gives 90 /
        // 30 + 1 = 4 per tick, reaching 190 on the 23rd tick. A zero difference still yields a
        // step of 1.
        bloodDelt = (bloodAf - bloodBe) / 30 + 1;
        attackDelt = (attackAf - attackBe) / 30 + 1;
    }

    /// <summary>
    /// 强化数值动态变化
    /// </summary>
    /// <param name="timeDelt"></param>
    public void UpdateDeltTime(float timeDelt)
    {
        // Once both flags are false, further calls do nothing until Update sets them true again.
        if (bloodFi == false && attackFi == false)
            return;
        // Each step is clamped so the label lands exactly on the target. The flag is cleared on
        // the first call after the target is reached.
        if (attackBe < attackAf)
        {
            attackBe += attackDelt;
            if (attackBe > attackAf)
            {
                attackBe = attackAf;
            }
            AttackLabel.text = attackBe.ToString();
        }
        else
        {
            attackFi = false;
        }
        if (bloodBe < bloodAf)
        {
            bloodBe += bloodDelt;
            if (bloodBe > bloodAf)
            {
                bloodBe = bloodAf;
            }
            BloodLabel.text = bloodBe.ToString();
        }
        else
        {
            bloodFi = false;
        }
    }
}
#endregion

#region 装备的强化界面 原来是叫做Promote， EquipmentStrengthen
/// <summary>
/// 装备强化界面
/// </summary>
public class EquipmentStrengthen : UIParent
{
    /// <summary>
    /// The before panel is animated through update(float). The after panel only shows what its
    /// Update call wrote.
    /// </summary>
    private EquipmentUpItem beforeEquipmentUpItem;
    private EquipmentUpItem afterEquipmentUpItem;
    private UILabel CostLabel;
    private UILabel m_LCostNum;//材料数量
    private UILabel m_metiralName;//材料名
    private UISprite m_SIcon;//材料图片
    private Transform parent;

    private bool m_bIsupgrade;

    private UISprite m_border;

    /// <summary>
    /// The base class receives the grandparent object, while the parent field keeps the direct
    /// container that show and hide toggle. Both strengthen buttons share OnClick, which tells them
    /// apart by GameObject name.
    /// </summary>
    public EquipmentStrengthen(Transform parent)
        : base(parent.parent.gameObject)
    {
        this.parent = parent;

        beforeEquipmentUpItem = new EquipmentUpItem(parent.FindChild("BeforeEquipmentUpItem"));
        afterEquipmentUpItem = new EquipmentUpItem(parent.FindChild("AfterEquipmentUpItem"));

        UIEventListener.Get(parent.FindChild("StrengthenButton").gameObject).onClick += OnClick;
        UIEventListener.Get(parent.FindChild("StrengthenTenButton").gameObject).onClick += OnClick;

        CostLabel = parent.FindChild("CostLabel").GetComponent<UILabel>();
        // 默认的没有材料情况是显示的，所以都不需要再重新new
        m_LCostNum = parent.FindChild("RaisingDegreeItem3/materialNum").GetComponent<UILabel>();
        m_SIcon = parent.FindChild("RaisingDegreeItem3/CommonObjectItem/Sprite").GetComponent<UISprite>();
        m_metiralName = parent.FindChild("metiralName").GetComponent<UILabel>();//材料名称
        m_border = parent.FindChild("RaisingDegreeItem3/CommonObjectItem/Frame").GetComponent<UISprite>();
    }

    /// <summary>
    /// Re-activates the container and passes the currently selected slot index, with null, to the
    /// global strengthen handler's operationType.
    /// </summary>
    public override void show()
    {
        m_bIsupgrade = false;
        base.show();

        parent.gameObject.SetActive(true);

        gameGlobal.g_StrengthenEQP.operationType.Update(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex, null);
    }

    public override void hide()
    {
        base.hide();
        parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// 这是用于更新UI界面的，目前从我玩到现在的情况来看在切换装备时都会执行这个函数
    /// </summary>
    /// <param name="petEquipmentDto">装备强化之后的信息</param>
    /// <param name="oldEquip">装备强化之前的信息</param>
    public void Update(GameLogical.GameEnitity.PetEquipmentDto petEquipmentDto, GameLogical.GameEnitity.PetEquipmentDto oldEquip)
    {
        beforeEquipmentUpItem.Update(petEquipmentDto, oldEquip, true);
        afterEquipmentUpItem.Update(petEquipmentDto, oldEquip, false);

        CostLabel.text = petEquipmentDto.strongUseGlod + "";
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnClick(GameObject go)
    {
        // The sound and click effect play for any object wired here, before the name check decides
        // whether a request is sent.
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.PurpleSound);
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("StrengthenButton"))
        {
            Dictionary<string, object> buffer = new Dictionary<string, object>();
            buffer.Add("petId", AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet.id);
            // petId comes from the strengthen data's selectedPet, but the equipment id comes from
            // curSelectPet's list at equipSelectIndex, so both must refer to the same pet.
            string equipId = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex].id;
            buffer.Add("equipmentId", equipId);
            buffer.Add("count", 1);
            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_EQUIPMENT_STRONG, buffer);

            // 添加防止按钮连点的代理
            go.GetComponent<BoxCollider>().enabled = false;
            // ButtonCallback is handed to a new InvokeAction with 2f. It re-enables the collider
            // and destroys that InvokeAction so the next click can add a fresh one.
            go.AddComponent<InvokeAction>().SetTime(2f, ButtonCallback);
			//新手引到在强化装备这块的调用
            if (NewPlayerGuide.curGuide == 1104)
            {
                // Only the single strengthen advances the new-player guide, and only when the
                // guide is on step 1104.
                GameLogical.Guide.GuideOneMessage guideOneMessage = new GameLogical.Guide.GuideOneMessage();
                NewPlayerGuide.GetInstance().OnMessage(guideOneMessage);
            }
        }
        else if (go.name.Equals("StrengthenTenButton"))
        {
            Dictionary<string, object> buffer = new Dictionary<string, object>();
            buffer.Add("petId", AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet.id);
            string equipId = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex].id;
            buffer.Add("equipmentId", equipId);
            buffer.Add("count", 10);
            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_EQUIPMENT_STRONG, buffer);

            // 添加防止按钮连点的代理
            go.GetComponent<BoxCollider>().enabled = false;
            // Same guard as the single button, but TenButtonCallback restores the ten-times
            // button.
            go.AddComponent<InvokeAction>().SetTime(2f, TenButtonCallback);
        }
    }

    /// <summary>
    /// The button is found again by child name, so the callback doesn't depend on the GameObject
    /// passed to OnClick. The null check lets it run even after the InvokeAction is already gone.
    /// </summary>
    public void ButtonCallback()
    {
        GameObject go = parent.FindChild("StrengthenButton").gameObject;
        go.GetComponent<BoxCollider>().enabled = true;
        if (go.GetComponent<InvokeAction>() != null)
        {
            UnityEngine.Object.Destroy(go.GetComponent<InvokeAction>());
        }
    }

    public void TenButtonCallback()
    {
        GameObject go = parent.FindChild("StrengthenTenButton").gameObject;
        go.GetComponent<BoxCollider>().enabled = true;
        if (go.GetComponent<InvokeAction>() != null)
        {
            UnityEngine.Object.Destroy(go.GetComponent<InvokeAction>());
        }
    }

    /// <summary>
    /// Only the before panel is stepped, so its numbers count up toward the new totals while the
    /// after panel stays fixed.
    /// </summary>
    public void update(float timeDelt)
    {
        beforeEquipmentUpItem.UpdateDeltTime(timeDelt);
    }
}
#endregion
