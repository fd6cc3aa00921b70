/*
 * On click, reshows the panel stored in the select panel's scrPanel rather than a fixed one, then
 * hides the select panel.
 */
using UnityEngine;

/// <summary>
/// 选择精灵返回按钮控件
/// </summary>
public class SelectPetGoBackButton : MonoBehaviour {

	//获取选择精灵界面
	private SelectPetInterface sourcePanel {get{ return gameGlobal.g_petUI.selectPetUI.scrPanel as SelectPetInterface;}}

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		gameGlobal.g_petUI.selectPetUI.scrPanel.show();
		gameGlobal.g_petUI.selectPetUI.hide();
	}

}
