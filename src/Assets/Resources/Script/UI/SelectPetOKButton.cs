/*
 * Confirms a choice on the pet picker. When the pet display page is not the plain pet page, or
 * g_petPanel is open, it plays the choice effect and sends a show request for the pet whose id is
 * m_Index. Otherwise it hands the picker's choice back to the source panel, as one pet or as the
 * whole multi-select list, and swaps the picker for that panel. SelectFirstPet sends the same show
 * request for the first pet in PetBassList.
 */
using UnityEngine;

/// <summary>
/// 选择宠物界面，确认按钮
/// </summary>
public class SelectPetOKButton : MonoBehaviour
{
	public string m_Index;
	//设置来源界面
	public SelectPetInterface sourcPanel {get{ return gameGlobal.g_petUI.selectPetUI.scrPanel as SelectPetInterface;}}

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance ().MusicClips ("UI034");
		// During the new player guide the guide is told about the tap before the normal handling
		// runs.
		if(NewPlayerGuide.isGuide == true)
		{
			GameLogical.Guide.GuideCheckMessage message = new GameLogical.Guide.GuideCheckMessage();
			AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage
				(message);
		}
		//如果此时是宠物星星界面
		if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage != GameLogical.GameDataCenter.ShowPageType.PetPage || (gameGlobal.g_petPanel != null && gameGlobal.g_petPanel.gameObject.activeSelf))
		{
			//获取被选择闪光宠物
			GameLogical.GameEnitity.PetBaseInfoDto itemDto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetMyPetByID(m_Index);
			if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage == GameLogical.GameDataCenter.ShowPageType.EquipPage)
			{
				gameGlobal.g_ChoiceEffect.shows(transform , new Vector3(1,1,1));
				// On the equipment page the chosen pet is also stored in the equip data.
				AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet = itemDto;
			}
			else
			{
				gameGlobal.g_ChoiceEffect.shows(transform , Vector3.one);
			}

			//发送消息，刷新精灵
			GameLogical.GameEnitity.PetBaseInfoDto pet = itemDto;
			System.Collections.Generic.Dictionary<string , object> dict = new System.Collections.Generic.Dictionary<string , object>();
			dict["petId"] = pet.id;
			main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET , dict);
		}
		else
		{
			//宠物列表界面，若可以单选
			if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().isSelectOne)
			{
				//界面判断
				sourcPanel.selectedPet = gameGlobal.g_petUI.selectPetUI.selectedPet;
				//此判断暂时也可有可无
				if(sourcPanel.selectedPets != null)
				{
					// Emptying the source's list leaves only the single chosen pet selected there.
					sourcPanel.selectedPets.Clear();
				}
				if(sourcPanel.selectedPet != null)
				{
					// When FindPetDto finds no detail for the id, a show request is sent instead,
					// the picker stays open and isSelectPetOKButtonClicked is set to true.
					if(PetUIComman.FindPetDto(sourcPanel.selectedPet.id) == null)
					{
						{
							GameLogical.GameEnitity.PetBaseInfoDto pet = sourcPanel.selectedPet;
							System.Collections.Generic.Dictionary<string , object> dict = new System.Collections.Generic.Dictionary<string , object>();
							dict["petId"] = pet.id;
							gameGlobal.g_petUI.selectPetUI.isSelectPetOKButtonClicked = true;
							main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET , dict);
						}
					}
					else
					{
						//进入精灵总界面
						AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet = PetUIComman.FindPetDto(sourcPanel.selectedPet.id);
						gameGlobal.g_petUI.selectPetUI.scrPanel.show();
						gameGlobal.g_petUI.selectPetUI.hide();
					}
				}
			}
			else
			{
				//这种情况只会来自多选界面
				((SelectPetInterface)gameGlobal.g_petUI.selectPetUI.scrPanel).selectedPets = gameGlobal.g_petUI.selectPetUI.selectedPets;
				gameGlobal.g_petUI.selectPetUI.scrPanel.show();
				gameGlobal.g_petUI.selectPetUI.hide();
			}
		}
	}

	//显示默认选择宠物
	public static void SelectFirstPet()
	{
		// Requires at least one entry in PetBassList; the first entry's id is looked up again
		// through GetMyPetByID.
		GameLogical.GameEnitity.PetBaseInfoDto itemDto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetMyPetByID(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().PetBassList[0].id);
		//如果此时是前往装备页面
		if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petShowPage == GameLogical.GameDataCenter.ShowPageType.EnterEquip)
		{
			AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().m_equipStrDat.selectedPet = itemDto;
		}
		GameLogical.GameEnitity.PetBaseInfoDto pet = itemDto;
		System.Collections.Generic.Dictionary<string , object> dict = new System.Collections.Generic.Dictionary<string , object>();
		dict["petId"] = pet.id;
		main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET , dict);
	}
}
