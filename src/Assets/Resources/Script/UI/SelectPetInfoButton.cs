/*
 * On click, takes the pet index from the parent's SelectPetButton, shows that pet's info, and
 * hides the select panel.
 */
using UnityEngine;

/// <summary>
/// 选择精灵界面，精灵信息显示按钮
/// </summary>
public class SelectPetInfoButton : MonoBehaviour {

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		SelectPetButton sp = transform.parent.GetComponent("SelectPetButton") as SelectPetButton;
		if(sp.index != null)
		{
			gameGlobal.g_petUI.petInfoUI.ShowPetInfo(sp.index);
		}
		gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.selectPetUI;
		gameGlobal.g_petUI.selectPetUI.hide();
		// The index is stored even when it is null.
		gameGlobal.g_petUI.petInfoUI.SelectPanelindex = sp.index;
	}
}
