/*
 * On click, passes this component's inspector-set index to the pet building UI's GetShowPanelData.
 */
using UnityEngine;
/**
 * 选择上方的3个button后跳转的按钮函数
 */
public class GotoUpgradePetButton : MonoBehaviour
{
	public int index;
	public GotoUpgradePetButton()
	{
	}

	private void OnClick ()
	{
		gameGlobal.g_petBuildingUI.GetShowPanelData(index);
		
	}
}
