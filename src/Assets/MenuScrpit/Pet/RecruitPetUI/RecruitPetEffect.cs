/*
 * Callbacks for the recruit screen: one freezes this object's Animator, the other opens the pet
 * info view.
 */
using UnityEngine;
using AppUtility;
using GameLogical;

public class RecruitPetEffect : MonoBehaviour {
	
	//宠物下错动画
	public void PetShowOver (){                
		Debug.Log("show tips~!!!!!!!!!! !");
		transform.GetComponent<Animator>().speed = 0;            
	}

	public void ShowPetOver(int type){
			// Forwards the given type, with a fixed second argument of 0.
			gameGlobal.g_recruitPetUI.m_PetInfo.Show(type,0);
	}
}
