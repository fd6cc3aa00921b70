/*
 * Switches from the grade-up panel to the pet selection panel. It clears both selection flags,
 * points the selection panel's scrPanel at grade-up, then shows selection and hides grade-up.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;

public class SelectEatPetButton : MonoBehaviour {
	
	void OnClick(){
		gameGlobal.g_petUI.petGradeUpUI.isSelectGradePet=false;
		gameGlobal.g_petUI.selectPetUI.isSelectOne=false;
		gameGlobal.g_petUI.selectPetUI.scrPanel = gameGlobal.g_petUI.petGradeUpUI;
		gameGlobal.g_petUI.selectPetUI.show();
		gameGlobal.g_petUI.petGradeUpUI.hide();
	}
}
