using UnityEngine;

/// <summary>
/// 改变宠物等级界面返回按钮
/// </summary>
public class ChangePetGoBackButton : MonoBehaviour {

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		gameGlobal.g_petUI.mainPetPanelUI.show();
		gameGlobal.g_petUI.changePetUI.hide();
	}
}
