/*
 * On click, reads the selected pet's id from GameDataCenter and sends the same payload to two
 * pet-change messages, the result message first.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameMessgeHandle;

public class ChangePetButton : MonoBehaviour
{

	public ChangePetButton()
	{
	}

	private void OnClick ()
	{
		Dictionary<string, object> data=new Dictionary<string, object>();
		data["petId"] = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
		main.SendNetMessage(BuildingMessageRegister.PET_CHANGE_PET_RESULT,data);
		main.SendNetMessage(BuildingMessageRegister.PET_CHANGE_PET,data);
	}
}
