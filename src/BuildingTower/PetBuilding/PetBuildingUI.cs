/*
 * Coordinates a pet building screen made of three child panels found by name: bag, upgrade and
 * skill-up. Init must run first, since it fills the panel fields and hides all three. Calls from
 * buttons and list items are routed to a panel by curPanelID or by the upgrade panel's
 * seletShowIndex. Getters expose the selections that the panels themselves hold.
 */
using UnityEngine;
using System.Collections.Generic;
using common;

public class PetBuildingUI : UIBass
{

	public int index;
	public BagPetUI bagPetUI;
	public UpgradePetUI upgradePetUI;
	public SkillUpUI skillUpUI;
	public int curPanelID;

	public PetBuildingUI()
	{
	}
	
	public void Init()
	{
		bagPetUI=transform.FindChild("bagPetPanel").gameObject.GetComponent("BagPetUI") as BagPetUI;
		bagPetUI.hide();
		
		upgradePetUI=transform.FindChild("upgradePetPanel").gameObject.GetComponent("UpgradePetUI") as UpgradePetUI;
		upgradePetUI.hide();
		
		skillUpUI=transform.FindChild("skillUpPetPanel").gameObject.GetComponent("SkillUpUI") as SkillUpUI;
		skillUpUI.hide();
	}

	public override void show()
	{
		curPanelID = -1;
		showPanel(0);
		gameObject.SetActive(true);
	}

	public void GetShowPanelData(int index)
	{
	}

	/// <summary>
	/// Hides the bag and upgrade panels, then shows the one for index: 0 shows bag, 2 shows
	/// upgrade, and 1 or any other value leaves both hidden. The skill-up panel is not touched, and
	/// curPanelID records index even when no panel matched.
	/// </summary>
	public void showPanel(int index)
	{
		bagPetUI.hide();
		upgradePetUI.hide();
		switch (index)
		{
		case 0:
			bagPetUI.show();
			break;
		case 1:
			break;
		case 2:
			upgradePetUI.show();
			break;
		default:
			break;
		}
		curPanelID = index;
	}

	public void SelectPet()
	{
		// Only the bag panel (curPanelID 0) reacts; the other values do nothing.
		switch (curPanelID)
		{
		case 0:
			bagPetUI.SelectPet();
			break;
		case 1:
			break;
		case 2:
			break;
		default:
			break;
		}
	}
	
	/**
	 * 获取选中背包里的宠物信息
	 */
	public void GetPetInfo(int index)
	{
		// Sends PET_SHOW_PET only when index differs from the bag's current selection, so tapping
		// the selected pet again sends nothing; index must be a valid position in petBassList.
		if (bagPetUI.selectPetIndex != index)
		{
			GameLogical.GameEnitity.PetBaseInfoDto baseInfo = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList[index];
			Dictionary<string,object> data=new Dictionary<string, object>();
			data["petId"] = baseInfo.id;
			main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, data);
		}
	}
	
	/**
	 *  获得背包选取的index
	 */ 
	public int GetSelectBagPet()
	{
		return bagPetUI.selectPetIndex;
	}
	
	/**
	 * 获取升级宠物选项界面
	 */ 
	public void SelectUpgradePet(int index)
	{
		// seletShowIndex 0 picks the pet to upgrade, 1 picks a pet to eat, and any other value
		// ignores the call.
		if (upgradePetUI.seletShowIndex == 0)
		{
				upgradePetUI.SelectUpgradePet(index);
		}else if (upgradePetUI.seletShowIndex == 1)
		{
				upgradePetUI.SelectEatPet(index);
		}
	}
	
	/**
	 * 获取选择侧边
	 */
	public void SelectUpgradeSide(int side)
	{
		upgradePetUI.SelectSide(side);
	}
	
	
	/**
	 * 获得升级界面中被升级的宠物的index
	 */ 
	public int GetUpgradePetIndex()
	{
		return upgradePetUI.upgradePetIndex;
	}

	/**
	 *获得界面上的吃宠物的id列表
	 */ 
	public List<int> GetEatPetList()
	{
		// Returns the panel's own list rather than a copy, so a caller that edits it changes the
		// panel's state.
		return upgradePetUI.eatPetIndexList;
	}

}
