/*
 * Drives four pet equipment slots, the children EquipmentItem1 to EquipmentItem4 of the parent.
 * The constructor places a common icon object in each slot, wraps the slot in an EquipmentItem and
 * hooks its click. Update redraws the slots from curSelectPet.equipmentDtoList, treating status 0
 * as locked. OnClick and SelectFirstEquip write the selected equipment and index into the data
 * center's m_equipStrDat before the lock check, so a locked slot still becomes the stored
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 宠物装备UI
/// </summary>
public class PetEuqipmentGrid : UIParent
{
    /// <summary>
    /// 玩家当前使用的四件装备
    /// </summary>
	public EquipmentItem[]  EquipmentItemList;
    /// <summary>
    /// Only SelectFirstEquip sets this.
    /// </summary>
    public int selectIndex;
    private EquipmentItem LastChooosedItem=null;
    private PopUpEquipment popUpEquipment;
	public PetEuqipmentGrid(Transform parent) : base(parent.gameObject) 
	{ 
        // The slot count is fixed at four, and Update indexes this array by list position, so the
        // equipment list must not hold more than four entries.
        EquipmentItemList =new  EquipmentItem[4];
        for(int i=0;i<4;i++)
        {
            //create commonItem
            GameObject CommonObject = gameGlobal.g_IconData.CommonObjectItem;
            GameObject go1 = (GameObject)GameObject.Instantiate(CommonObject);
            go1.name = "CommonObjectItem";
            go1.transform.parent = parent.FindChild("EquipmentItem"+(i+1));
            go1.transform.localScale = Vector3.one;
            go1.transform.localPosition = new Vector3(0, 0, -1);
            // The icon's own collider is turned off, and the click listener sits on the slot
            // object instead.
            go1.GetComponent<BoxCollider>().enabled = false;
            EquipmentItemList[i] = new EquipmentItem(parent.FindChild("EquipmentItem" + (i + 1).ToString()));
            UIEventListener.Get(EquipmentItemList[i].parent.gameObject).onClick+=OnClick;
            if (go1.GetComponent<UIPanel>() == null) 
            {
                // Each icon gets its own UIPanel at depth 1, reusing one if the prefab already has
                // it.
                go1.AddComponent<UIPanel>();
            }
            go1.GetComponent<UIPanel>().depth = 1;
        }


	}
    /// <summary>
    /// 返回玩家装备
    /// </summary>
    List<GameLogical.GameEnitity.PetEquipmentDto> equipmentDtoList
    {
        // Reads through to curSelectPet on every access, so it always reflects the currently
        // selected pet rather than a cached list.
        get
        {
            return AppUtility.Singleton< GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList;
        }
        set 
        {
            AppUtility.Singleton< GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList = value;
        }
    }
    
    //设置装备信息显示
    public void SetEquipGrid()
    {
        Update();
    }

    //初始化时选择第一个装备
    public void SelectFirstEquip()
    {
        //野兽装备
        int index = 0;
        // Requires at least one equipment entry. Slot 0 is stored as the selection even when it is
        // locked.
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectEquip = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index];
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex = index;
        //lcok
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index].status == 0)
        {
            Debug.Log("equip is lock");
            return;
        }

        if (EquipmentItemList[index].hasItem)
        {
            EquipmentItemList[index].OnSelect();
            selectIndex = index;
            // The strengthen operation is updated only when slot 0 is both unlocked and filled.
            gameGlobal.g_StrengthenEQP.operationType.Update(index,null);
        }
    }

    //鼠标单击开始进入宠物装备信息界面
    void OnClick(GameObject go)
    {
        // "EquipmentItem" has 13 characters, so removing them from "EquipmentItem3" leaves "3",
        // which gives index 2.
        int index =  int.Parse(go.name.Remove(0, 13))-1;
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectEquip = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index];
        AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.equipSelectIndex = index;
        //lcok
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index].status == 0)
        {
            Debug.Log("equip is lock");
            return;
        }

        GameLogical.GameEnitity.PetDto p=AppUtility.Singleton< GameLogical.GameDataCenter>.GetInstance().curSelectPet;
        GameLogical.GameEnitity.PetEquipmentDto eq=p.equipmentDtoList[index];
        // Opens the weapon tip for the clicked equipment with no extra object. Empty but unlocked
        // slots still open it.
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, eq, null);
        gameGlobal.g_tipPanelUI.show();
    
    }

    /// <summary>
    /// Unlike OnClick, this neither writes the selection nor opens the tip for an empty slot, and
    /// it passes the pet list table object to the tip panel.
    /// </summary>
    void DoubleClick(GameObject go)
    {
        int index = int.Parse(go.name.Remove(0, 13)) - 1;
        //lcok
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.equipmentDtoList[index].status == 0)
        {
            Debug.Log("equip is lock");
            return;
        }
        if (EquipmentItemList[index].hasItem)
        {
            GameLogical.GameEnitity.PetDto p = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
            GameLogical.GameEnitity.PetEquipmentDto eq = p.equipmentDtoList[index];
            gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_WEAPON_PANEL, eq, gameGlobal.g_StrengthenEQP.petlistTable.gameObject);
            gameGlobal.g_tipPanelUI.show();
        }
    }

	/// <summary>
	/// A null list leaves every slot as it is. Locked entries get the no-item look, while others
	/// show the item and hide the slot's tip object.
	/// </summary>
	public  void   Update () 
	{
		int i = 0;
		GameLogical.GameEnitity.PetDto  curSelectPet= AppUtility.Singleton< GameLogical.GameDataCenter>.GetInstance().curSelectPet;
		List<GameLogical.GameEnitity.PetEquipmentDto> petEquipmentDto = curSelectPet.equipmentDtoList;
		if(petEquipmentDto != null){
			int num = petEquipmentDto.Count;
			for(i = 0;i < num;i ++){
				//9.26 将人物的装备健壮性处理
                if(petEquipmentDto[i].status == 0)
                {
                    EquipmentItemList[i].SetNoItemEffect(petEquipmentDto[i]);     
                }
                else
                {
                    EquipmentItemList[i].SetActive(petEquipmentDto[i]);
                    EquipmentItemList[i].equipGridTips.gameObject.SetActive(false);
                }
			}	
		}
	}

    /// <summary>
    /// 隐藏按钮,按钮正常停靠
    /// </summary>
    public void SetHideButton()
    {
        // Hides the button of all four slots.
        for (int i = 0; i < 4; i++)
        {
            EquipmentItemList[i].Button.SetActive(false);
        }
    }
}
