/*
 * Click handler that returns to the main game view and hides the pet interface.
 */
using UnityEngine;

public class MainPetGoBackButton : MonoBehaviour {

	void OnClick(){
		gameGlobal.GameMainShow();
		gameGlobal.g_petUI.hide();
	}
}
