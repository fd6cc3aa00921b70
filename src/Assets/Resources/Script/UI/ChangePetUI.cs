/*
 * Drives the pet change screen. The pet being changed is read from and written to the grade-up
 * screen's gradeUpPetIndex, and the pets to be consumed are kept in a local list that the pet
 * picker fills. show builds its widgets once; on every call it redraws the chosen pet, rebuilds
 * the row of consumed pets from selectedPets and updates the count label. Every button routes to
 * one OnClick that branches on the clicked object's name. The two choose buttons hide this screen
 * and open the picker in single or multi mode, and the OK button sends the change request only
 * when the chosen count matches what the current pet needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 改变宠物界面 
/// </summary>
public class ChangePetUI : UIBass , SelectPetInterface{

	//所选择的列表
	private List<GameLogical.GameEnitity.PetBaseInfoDto> SelectPetIndexList;
	//公共部分结构
	private NormalTransformSTR normalTransformSTR;
	//结果
	private UILabel UpdateResult;
	private Transform NeededPetTabel;
	private Transform UpdateMaterialsTabel;
	private GameObject prefabs;
	//展示选择个数
	private UILabel SelectNum;

	//选择精灵
	public GameLogical.GameEnitity.PetBaseInfoDto selectedPet
	{get{ return gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex;}set{gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex = value;}}
	//选择的精灵列表
	public List<GameLogical.GameEnitity.PetBaseInfoDto> selectedPets{get{ return SelectPetIndexList; }set{ SelectPetIndexList = value; }}
	//当前宠物
	private GameLogical.GameEnitity.PetDto currentSelectPet{get {return AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;}}

	/// <summary>
	/// 显示
	/// </summary>
	public override void show()
	{
		// normalTransformSTR also serves as the first-call flag, so widget lookups and click
		// subscriptions run once and repeated show calls do not stack extra OnClick handlers.
		if(normalTransformSTR == null)
		{
			//初始化数据
			SelectPetIndexList = new List<GameLogical.GameEnitity.PetBaseInfoDto>();
			UpdateResult = transform.FindChild("NGUIPixelFix/UpdateResult").GetComponent<UILabel>();
			normalTransformSTR =new NormalTransformSTR(transform.FindChild("NGUIPixelFix/Normal"));
			//监听按钮事件
			UIEventListener.Get(normalTransformSTR.ReturnButton).onClick += OnClick;
			UIEventListener.Get(normalTransformSTR.ShowPetMessageButton).onClick += OnClick;
			UIEventListener.Get(normalTransformSTR.ChoosePetButton).onClick += OnClick;
			UIEventListener.Get(transform.FindChild("NGUIPixelFix/OKButton").gameObject).onClick += OnClick;
			UIEventListener.Get(transform.FindChild("NGUIPixelFix/SelectEatPet").gameObject).onClick += OnClick;
			//其他
			NeededPetTabel = transform.FindChild("NeededPet/Tabel");
			UpdateMaterialsTabel = transform.FindChild("UpdateMaterials/Tabel");
			SelectNum = transform.FindChild("NGUIPixelFix/SelectNum").GetComponent<UILabel>();
			//清空
			PetUIComman.Clear(NeededPetTabel);
			PetUIComman.Clear(UpdateMaterialsTabel);
		}
		//显示宠物界面
		gameObject.SetActive(true);
		//选择精灵显示
		PetUIComman.ShowSelectedPetDetail(normalTransformSTR , (SelectPetInterface)this);
		PetUIComman.ShowSelectPet(transform.FindChild("NGUIPixelFix/Normal/ShowPetPanel") , selectedPet);
		prefabs = gameGlobal.g_rescoureMgr.GetGameObjectResource("SelectPetItem");
		//不论是否被重填，一律先清空
		PetUIComman.Clear(NeededPetTabel);
		PetUIComman.Clear(UpdateMaterialsTabel);
		// The row is rebuilt from selectedPets, which the picker's OK button may have replaced
		// while this screen was hidden.
		ShowNeededPet(NeededPetTabel , prefabs);
		//如果当前精灵被选择
		if(selectedPet != null)
		{
			//选择数目展示
			SelectNum.text = "已选择：" + selectedPets.Count + "/" + currentSelectPet.count;
			SelectNum.enabled = true;
		}
		else
		{
			SelectNum.enabled = false;
		}
		//展示信增加经验值
		UpdateChangePetLabel();

	}

	//展示升级所需材料
	private void ShowNeededPet(Transform parent , GameObject prefabs)
	{
		//获取所需精灵
		List<GameLogical.GameEnitity.PetBaseInfoDto> neededPetList = selectedPets;
		int length = neededPetList.Count;
		GameObject itemObj;
		//精灵等级信息
		GameLogical.GameEnitity.PetDto dto = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
		int i = 0;											//遍历数组
		int itemWidth = 100;								//物体宽度
		for(int k = 0 ;k < length ; k++)
		{
			//实例化精灵
			itemObj = PetUIComman.ShowPet(neededPetList[k] , prefabs , parent.gameObject);
			// Items start 100 units apart at y 170 (the third at x 200) before the UITable
			// repositions them.
			itemObj.transform.localPosition = new Vector3(itemWidth * (i++) , 170 , -10);
			//删除这他物体上的脚本，防止重复触发
			Destroy(itemObj.GetComponent<SelectPetButton>());
		}
		//重新排序
		parent.GetComponent<UITable>().repositionNow = true;
	}

	//更改所选按钮
	public void UpdateChangePetLabel()
	{
	}

	//按钮点击事件
	private void OnClick(GameObject go)
	{
		//返回进行升级宠物界面
		if(go.name.Equals("ReturnButton"))
		{
			gameGlobal.g_petUI.mainPetPanelUI.show();
			gameGlobal.g_petUI.changePetUI.hide();
			gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.changePetUI;
		}
		//查看宠物基本信息
		else if(go.name.Equals("ShowPetMessageButton"))
		{
			//显示宠物信息
			gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.changePetUI;
			gameGlobal.g_petUI.changePetUI.hide();
			gameGlobal.g_petUI.petInfoUI.show();
		}
		//选择精灵按下
		else if(go.name.Equals("ChoosePetButton"))
		{
			gameGlobal.g_petUI.changePetUI.hide();
			// The picker's show and its tile buttons read isSelectOne, so it is set before the
			// picker opens; true means a tap replaces the single chosen pet.
			gameGlobal.g_petUI.selectPetUI.isSelectOne = true;
			PetUIComman.SelectPetFuc(true,gameGlobal.g_petUI.changePetUI);
		}
		//确认
		else if(go.name.Equals("OKButton"))
		{
			//当被吃精灵数量等于需求的，才可以直接变异
			if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.count == selectedPets.Count)
			{
				Dictionary<string , object> dict = new Dictionary<string, object>();
				// The request carries the changed pet's id under petId and the consumed pets' ids,
				// in selection order, under eatPetIds.
				dict["petId"] = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.id;
				//创建精灵ID数组
				List<string> strList = new List<string>();
				foreach (GameLogical.GameEnitity.PetBaseInfoDto item in selectedPets) 
				{
					strList.Add(item.id) ;
				}
				dict.Add("eatPetIds", strList);
				Debug.Log(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.count);
				main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_CHANGE_PET , dict);
			}
		}
		else if(go.name.Equals("SelectEatPet"))
		{
			gameGlobal.g_petUI.changePetUI.hide();
			// false opens the picker in multi-select mode, where tapping tiles adds or removes
			// pets from a list capped at the required count.
			gameGlobal.g_petUI.selectPetUI.isSelectOne = false;
			PetUIComman.SelectPetFuc(false,gameGlobal.g_petUI.changePetUI);

		}
	}
}
