/*
 * On click, shows the pet info panel for the grade-up panel's chosen pet, then hides the grade-up
 * panel.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;

/// <summary>
/// 升级宠物界面查看精灵按钮
/// </summary>
public class PetGradeUpPetInfoButton : MonoBehaviour
{

	/// <summary>
	/// 点击
	/// </summary>
	private void OnClick()
	{
		if(gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex != null)
		{
			//显示精灵信息
			gameGlobal.g_petUI.petInfoUI.ShowPetInfo(gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex);
		}
		// This is recorded even when no pet index is set.
		gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.petGradeUpUI;
		gameGlobal.g_petUI.petGradeUpUI.hide();
	}
}
