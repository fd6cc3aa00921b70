/*
 * Holds a public string id; its OnClick method has an empty body.
 */
using UnityEngine;

public class BuildingButton : MonoBehaviour 
{
	public string id;
	
	void OnClick() 
	{
	}
}
