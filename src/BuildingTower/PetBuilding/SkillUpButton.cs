/*
 * On click, sends the selected pet's id from GameDataCenter in a PET_WASH_PET_PROPERTY message.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameMessgeHandle;

public class SkillUpButton : MonoBehaviour
{
	public SkillUpButton()
	{
	}

	private void OnClick ()
	{
		Dictionary<string, object> data=new Dictionary<string, object>();
		data["petId"] = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
		main.SendNetMessage(BuildingMessageRegister.PET_WASH_PET_PROPERTY, data);
	}
}
