/*
 * Routes a click on a pet menu button to the sub-panel chosen by its type field. Most cases show
 * one pet sub-panel and hide the main pet panel. The recruit case instead sends a network request
 * and switches no panel here. The skill book and learn skill cases change nothing. So do types
 * with no case, such as none and element change.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical.Building;
using GameLogical;

public class showPetPanelButton : MonoBehaviour {
	/// <summary>
	/// Public serialized field, so each button instance can be given its own panel type, which
	/// picks the branch OnClick takes.
	/// </summary>
	public ShowPanelType type;

	public enum ShowPanelType{
		SHOW_PANEL_TYPE_NONE,	//无界面
		SHOW_PANEL_TYPE_GRADE_UP, //进化
		SHOW_PANEL_TYPE_RECRUIT,//抽宠
		SHOW_PANEL_TYPE_WASH,	//洗髓
		SHOW_PANEL_TYPE_SKILL_BOOK,	//技能书
		SHOW_PANEL_TYPE_CHANGE,		//宠物改造
		SHOW_PANEL_TYPE_LEARN_SKILL,	//学习技能
		SHOW_PANEL_TYPE_PROPERTY_UP,	//属性提高
		SHOW_PANEL_TYPE_SKILL_UP,	//技能提升
		SHOW_PANEL_TYPE_CHANGE_ELEMENT,	//转换元素系
		SHOW_PANEL_TYPE_WORK,
	};

	void OnClick () {
		switch (type) {
		case ShowPanelType.SHOW_PANEL_TYPE_GRADE_UP:	
			gameGlobal.g_petUI.petGradeUpUI.show();
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_RECRUIT:
			// Only the request is sent, built from a fresh ShowBuilding converted to a dictionary;
			// no panel is shown or hidden in this branch.
			ShowBuilding b=new ShowBuilding();
			main.SendNetMessage(BuildingMessageRegister.PET_SHOW_BUILD_RECRUIT_PET,b.structToDic());
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_WASH:
			gameGlobal.g_petUI.washPetUI.show();
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_SKILL_BOOK:
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_CHANGE:
			gameGlobal.g_petUI.changePetUI.show();
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_LEARN_SKILL:
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_PROPERTY_UP:
			gameGlobal.g_petUI.propertyUpUI.show();
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_WORK:
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			gameGlobal.g_petUI.petFightUI.show();
			break;
		case ShowPanelType.SHOW_PANEL_TYPE_SKILL_UP:
			gameGlobal.g_petUI.mainPetPanelUI.hide();
			gameGlobal.g_petUI.skillUpUI.show();
			break;
		}
	}
}
