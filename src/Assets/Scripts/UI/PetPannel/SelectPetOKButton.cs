/*
 * Click handler for an entry in the pet-selection list. It uses the entry's GameObject name as the
 * pet id and stores that pet as the equip screen's selected pet when the equip page is showing. It
 * then marks the select panel's OK flag and sends PET_SHOW_PET with the pet id. SelectFirstPet
 * runs the same steps for the first pet in petBassList, but checks for the EnterEquip page.
 */
using GameLogical.GameEnitity;
using GameMessgeHandle;
using System.Collections.Generic;
using UnityEngine;

public class EquipSelectPetOKButton : MonoBehaviour
{
    public SelectPetInterface sourcPanel
    {
        get
        {
            // Casts the previous panel that SelectPetFuc stored; the cast throws if that panel is
            // not a SelectPetInterface.
            return (SelectPetInterface)gameGlobal.g_petUI.selectPetUI.scrPanel;
        }
    }

	void  OnClick ()
	{
        // The GameObject's name must equal a pet id, because petBase.id is read below.
        PetBaseInfoDto petBaseInfoDto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetMyPetByID(gameObject.name);
        if (GameLogical.GameDataCenter.ShowPageType.EquipPage == AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage)
        {
            AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet = petBaseInfoDto;
            
        }
        PetBaseInfoDto petBase = petBaseInfoDto;
        Dictionary<string, object> parameter = new Dictionary<string, object>();
        parameter["petId"] = petBase.id;
        // The flag is set before the request goes out.
        gameGlobal.g_petUI.selectPetUI.isSelectPetOKButtonClicked = true;
        main.SendNetMessage(BuildingMessageRegister.PET_SHOW_PET, parameter);
    }
	
	/// <summary>
	/// 选择第一个宠物
	/// </summary>
	public static void SelectFirstPet()
	{
        // Requires petBassList to hold at least one pet, because index 0 is read directly.
        PetBaseInfoDto petBaseInfoDto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetMyPetByID(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList[0].id);
        if (GameLogical.GameDataCenter.ShowPageType.EnterEquip == AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage)
        {
            AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet = petBaseInfoDto;
            
        }
        PetBaseInfoDto petBase = petBaseInfoDto;
        Dictionary<string, object> parameter = new Dictionary<string, object>();
        parameter["petId"] = petBase.id;
        gameGlobal.g_petUI.selectPetUI.isSelectPetOKButtonClicked = true;
        main.SendNetMessage(BuildingMessageRegister.PET_SHOW_PET, parameter);
	}
}
