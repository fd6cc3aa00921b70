/*
 * When the shared isRecruitPet flag is set, sets the recruit screen's m_type to 1 and sends a
 * type-2 refresh request for one pet.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using GameLogical.Building;
using AppUtility;
using MuscClip;

public class RecruitPetButton : MonoBehaviour {

	void OnClick(){
		if(GameDataCenter.GetInstance().isRecruitPet)
		{
			gameGlobal.g_recruitPetUI.m_type = 1;
			// Cleared first, so later clicks are ignored until the flag is set again; the sound
			// and effect only play when a request goes out.
			GameDataCenter.GetInstance().isRecruitPet = false;
			RefreashPet re = new RefreashPet();
			re.type = 2;
			re.count = 1;
			main.SendNetMessage(BuildingMessageRegister.PET_REFRESH_PET,re.structToDic());
			MusicClipMgr.GetInstance ().MusicClips (MusicClipMgr.MusicType.GreenSound);
			gameGlobal.ClickEffect(gameObject);
		}
	}
	
}
