/*
 * Sets the recruit screen's m_type to 0 and refreshes one pet. If the shared isRecruitPet flag in
 * GameDataCenter is set, it clears the flag, sends a type-1 refresh request for one pet and
 * updates the recruit screen. The click sound and click effect play even when no request is sent.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using GameLogical.Building;
using AppUtility;
using MuscClip;

public class RecruitFreshPetButton : MonoBehaviour {
	public bool m_IsRecruit=false;
	void OnClick(){
		gameGlobal.g_recruitPetUI.m_type = 0;
		m_IsRecruit=true;
		// The guide and non-guide branches both call RecruitPet in the same way.
		if(NewPlayerGuide.isGuide)
		{
			RecruitPet ();
		}
		else 
		{
			RecruitPet ();
		}
		MusicClipMgr.GetInstance ().MusicClips (MusicClipMgr.MusicType.GreenSound);
		gameGlobal.ClickEffect(gameObject);
	}

	void SendRecruitPetData()
	{
		RefreashPet re = new RefreashPet();
		re.type = 2;
		re.count = 1;
		main.SendNetMessage(BuildingMessageRegister.PET_REFRESH_PET,re.structToDic());
		gameGlobal.g_recruitPetUI.UpdateUI ();
	}

	void RecruitPet()
	{
		// The flag is cleared before sending, so further clicks send nothing until something sets
		// it again.
		if(GameDataCenter.GetInstance().isRecruitPet)
		{
			GameDataCenter.GetInstance().isRecruitPet = false;
			RefreashPet re = new RefreashPet();
			re.type = 1;
			re.count = 1;
			main.SendNetMessage(BuildingMessageRegister.PET_REFRESH_PET,re.structToDic());
			gameGlobal.g_recruitPetUI.UpdateUI ();
		}
	}
}
