using UnityEngine;

/// <summary>
/// 升级宠物界面返回按钮控件
/// </summary>
public class PetGradeUpGoBackButton : MonoBehaviour {

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		gameGlobal.g_petUI.mainPetPanelUI.show();
		gameGlobal.g_petUI.petGradeUpUI.hide();
	}

}
