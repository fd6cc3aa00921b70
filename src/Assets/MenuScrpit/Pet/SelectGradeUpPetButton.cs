/*
 * Attaches an empty OnClick handler to the object carrying this component.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;

public class SelectGradeUpPetButton : MonoBehaviour {
	
	void OnClick(){

	}
}
