/*
 * On click, shows the main game page, then hides the pet building UI.
 */
using UnityEngine;
/**
 * 返回主界面按钮
 */
public class GotoMainPanel : MonoBehaviour
{

	public GotoMainPanel()
	{
	}

	private void OnClick ()
	{
		gameGlobal.GameMainShow();
		gameGlobal.g_petBuildingUI.hide();
	}
}
