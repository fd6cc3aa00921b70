/*
 * Click handler that returns to the main game view and closes the recruit screen.
 */
using UnityEngine;

public class RecruitGoBackButton : MonoBehaviour {
	void OnClick(){
		gameGlobal.GameMainShow();
		gameGlobal.g_recruitPetUI.hide();
	}
}
