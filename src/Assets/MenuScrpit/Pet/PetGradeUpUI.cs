/*
 * Runs the pet upgrade screen. It holds the pet being upgraded and the list of pets it will
 * consume, and rebuilds the consumed-pet rows each time the screen is shown. Its three buttons
 * move between the shared pet panels reached through gameGlobal.g_petUI. The screen looks up its
 * widgets only on the first show, while Normal is still null, so show must run before any click
 * handler or the PetTowerAddition label exists. NormalTransformSTR caches the widgets under Normal
 * and fills them partly from a given pet and partly from GameDataCenter's curSelectPet.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;
using System;
using System.Collections.Generic;
using GameLogical.Building;
using common;

/// <summary>
/// Implements SelectPetInterface, so shared selection code can read and replace the upgraded pet
/// and the consumed list through selectedPet and selectedPets.
/// </summary>
public class PetGradeUpUI : UIBass,SelectPetInterface{

	public PetBaseInfoDto gradeUpPetIndex;//当前选择的宠物
	public List<PetBaseInfoDto> eatPetIndexList=new List<PetBaseInfoDto>(); //当前选择吃掉的宠物
	/// <summary>
	/// Set to true just before the selector opens from ChoosePetButton, and nothing in this class
	/// sets it back.
	/// </summary>
	public bool isSelectGradePet=false;
	public Transform Normal;
	public NormalTransformSTR normalTransformSTR=null;
	UILabel PetTowerAddition=null;

	public PetBaseInfoDto selectedPet{
		get{return gradeUpPetIndex;}
		set{gradeUpPetIndex=value;}
	}

	public List<PetBaseInfoDto> selectedPets{
		get{return eatPetIndexList;}
		set{eatPetIndexList=value;}
	}

	/// <summary>
	/// Runs once, from the first show. All three buttons share OnClick, which tells them apart only
	/// by GameObject name, so renaming those scene objects stops their handling.
	/// </summary>
	void StartNormal(){
		Normal=transform.FindChild ("Normal");
		normalTransformSTR=new NormalTransformSTR(Normal);
		UIEventListener.Get(normalTransformSTR.ReturnButton).onClick+=OnClick;
		UIEventListener.Get(normalTransformSTR.ShowPetMessageButton).onClick+=OnClick;
		UIEventListener.Get(normalTransformSTR.ChoosePetButton).onClick+=OnClick;
	}

	void OnClick(GameObject go){
		if (go.name.Equals ("ReturnButton")) {
			gameGlobal.g_petUI.mainPetPanelUI.show ();
			// Records this upgrade screen as petInfoUI.scrUI before it is hidden.
			gameGlobal.g_petUI.petInfoUI.scrUI=gameGlobal.g_petUI.petGradeUpUI;
			gameGlobal.g_petUI.petGradeUpUI.hide();
		}else if(go.name.Equals("ShowPetMessageButton")){
				gameGlobal.g_petUI.petGradeUpUI.hide();
				gameGlobal.g_petUI.petInfoUI.scrUI=gameGlobal.g_petUI.petGradeUpUI;
				gameGlobal.g_petUI.petInfoUI.show();
		}else if(go.name.Equals("ChoosePetButton")){
			gameGlobal.g_petUI.petGradeUpUI.isSelectGradePet=true;
			gameGlobal.g_petUI.petGradeUpUI.hide ();
			// The selector receives this screen as its SelectPetInterface and writes the choice
			// back through selectedPet or selectedPets.
			PetUIComman.SelectPetFuc (true,gameGlobal.g_petUI.petGradeUpUI);
		}
	}

	public override void show ()
	{
		// Refresh reads curExp, maxExp and refineryCount from curSelectPet, so curSelectPet is
		// re-fetched here by the stored pet's id. With no pet selected, the previous value stays.
		if (selectedPet != null) {
			GameDataCenter.GetInstance ().curSelectPet = PetUIComman.FindPetDto(selectedPet.id);
		}
		PetUIComman.ShowSelectPet (transform.FindChild ("ShowPetPanel"),selectedPet);
		ShowEatPet();
		// Normal serves as the first-show flag, so widget lookups and click registration happen
		// once and repeated shows add no duplicate handlers.
		if (Normal == null) {
			StartNormal();
			PetTowerAddition=transform.FindChild("PetTowerAddition").GetComponent<UILabel>();
		}

		PetUIComman.ShowSelectedPetDetail (normalTransformSTR, (SelectPetInterface)this);

		BuildDto dto = MainUIPanelControl.FindBuildingData (BuildingType.BUILDING_TYPE_PET);
		// Shows the pet building's addExp as a percentage. For example, addExp 20 gives "宠物塔加成： X
		// 20%".
		PetTowerAddition.text="宠物塔加成： X "+dto.addExp+"%";

		gameObject.SetActive (true);
	}

	void ShowEatPet(){
		UITable table=transform.FindChild("Right/EatPetPanel/Table").GetComponent("UITable") as UITable;
		// Unity's Destroy takes effect only at the end of the frame, so the child count stays the
		// same during this loop and every index remains valid.
		for(int i=0;i<table.transform.GetChildCount();i++){
			Destroy(table.transform.GetChild(i).gameObject);
		}
		if(eatPetIndexList.Count>0){
			for(int i=0;i<eatPetIndexList.Count;i++){
				GameObject res=gameGlobal.g_rescoureMgr.GetGameObjectResource("EatPetItem");
				debug.GetInstance().CheckNotNull(res);
				GameObject rowOb=Instantiate(res) as GameObject;
				// Setting parent keeps the world transform, so local scale and position are reset
				// afterwards to fit the row into the table.
				rowOb.transform.parent=table.transform;
				rowOb.transform.localScale=Vector3.one;
				rowOb.transform.localPosition=Vector3.zero;
				PetBaseInfoDto petData=eatPetIndexList[i] as PetBaseInfoDto;
				debug.GetInstance().CheckNotNull(petData);
				UITable startTable=rowOb.transform.FindChild("star").GetComponent("UITable") as UITable;
				PetUIComman.SetStar(startTable.transform,petData.starLv);
				UILabel level=rowOb.transform.FindChild("Label").GetComponent("UILabel")as UILabel;
				level.text=petData.lv.ToString();
				ShowPetImage(petData,rowOb);
			}
			// Runs only when rows were added. With an empty list the old rows are just destroyed.
			table.repositionNow=true;
		}
		
	}

	void ShowPetImage(PetBaseInfoDto petData,GameObject sceneOb){
		// If an imageId is missing from the resource table, an error is logged and the row is left
		// without a model.
		if (!fileMgr.GetInstance ().resouceCsvData.dataDic.ContainsKey (petData.imageId)) {
			debug.GetInstance().Error("Can not find resouce:"+petData.imageId);
			return;
		}
		ResourceMoudleData resourceMoudleData = fileMgr.GetInstance ().resouceCsvData.dataDic [petData.imageId] as ResourceMoudleData;
		GameObject parentObject=gameGlobal.g_rescoureMgr.GetGameObjectResource(resourceMoudleData.path) as GameObject;
		debug.GetInstance().CheckNotNull(parentObject);
		/** 加载角色身体资源*/
		GameObject bodyObject = parentObject.transform.FindChild(gameGlobal.CREATURE).gameObject as GameObject;
		debug.GetInstance ().CheckNotNull(bodyObject);
		GameObject startObject = Instantiate(bodyObject) as GameObject;
		Vector3 scale;
		scale = new Vector3();
		// Saves the prefab's own local scale before reparenting, because assigning parent rewrites
		// localScale to keep the world scale. The row model is then set to half of that saved
		// value.
		scale = startObject.transform.localScale;
		startObject.transform.parent = sceneOb.transform;
		
		startObject.transform.localScale = scale*0.5f;
		startObject.transform.localPosition = Vector3.zero;
		// Stops the model's collider from receiving clicks inside the row.
		startObject.collider.enabled = false;
	}

	/// <summary>
	/// After a successful upgrade the consumed pets are dropped. show then re-fetches curSelectPet
	/// and rebuilds the empty row list, which destroys the old rows and adds none.
	/// </summary>
	public void GradeUpSucess(){
		PetUIComman.ShowSelectPet (transform.FindChild ("ShowPetPanel"),selectedPet);
		eatPetIndexList.Clear ();
		ShowEatPet();
		show ();
	}

}

public class NormalTransformSTR{
	public Transform star;
	public UILabel Level=null;
	public UISprite PetIcon=null;
	public UISlider BloodBar=null;
	public UILabel PetType=null;
	public UILabel PetProfession=null;
	public UILabel TotalGold=null;
	public GameObject ReturnButton=null;
	public GameObject ShowEvolution=null;
	public UILabel ShowEvolutionLabel=null;
	public GameObject ShowPetMessageButton=null;
	public GameObject ChoosePetButton=null;
	public UILabel Experience=null;

	/// <summary>
	/// Resolves every widget by path under the given Normal transform. Any missing child makes
	/// FindChild return null, and the following access throws.
	/// </summary>
	public NormalTransformSTR(Transform normal){
		BloodBar=normal.FindChild("BloodBar").GetComponent<UISlider>();
		Level=normal.FindChild("Level").GetComponent<UILabel>();
		PetIcon =normal.FindChild("PetIcon").GetComponent<UISprite>();
		PetProfession=normal.FindChild("PetTypeLabel/Profession").GetComponent<UILabel>();
		PetType=normal.FindChild("PetTypeLabel/PetType").GetComponent<UILabel>();
		star = normal.FindChild("star");
		TotalGold=normal.FindChild("TotalGold").GetComponent<UILabel>();
		Experience = normal.FindChild("Experience").GetComponent<UILabel>();
		ShowEvolution=normal.FindChild("ShowEvolution").gameObject;
		ShowEvolutionLabel = ShowEvolution.transform.FindChild("Level").GetComponent<UILabel>();
		ShowPetMessageButton = normal.FindChild("ShowPetMessageButton").gameObject;
		ReturnButton = normal.FindChild("ReturnButton").gameObject;
		ChoosePetButton = normal.FindChild("ChoosePetButton").gameObject;
		// The gold label is rewritten here and on every hide, show and Refresh, so it follows
		// playerData.money each time.
		TotalGold.text = "金币: " + GameDataCenter.GetInstance().playerData.money.ToString();
		PetType.color = Color.white;
	}

	public void HideInActiveNormalObject(){
		SetActive(false);
		TotalGold.text = "金币: " + GameDataCenter.GetInstance().playerData.money.ToString();
	}

	public void ShowActiveNormalObject(){
		TotalGold.text = "金币: " + GameDataCenter.GetInstance().playerData.money.ToString();
		SetActive(true);
	}

	/// <summary>
	/// Hides or shows the pet details only. TotalGold, ReturnButton and ChoosePetButton are left
	/// untouched.
	/// </summary>
	void SetActive(bool active){
		BloodBar.gameObject.SetActive(active);
		Level.enabled=active;
		PetIcon.enabled=active;
		PetProfession.enabled=active;
		PetType.enabled=active;
		star.gameObject.SetActive(active);
		ShowEvolution.SetActive(active);
		ShowPetMessageButton.SetActive(active);
		Experience.enabled = active;
	}

	public void Refresh(PetBaseInfoDto petBaseData){
		Level.text = "lv: " + petBaseData.lv;
		// quality is used 1-based: quality 3 selects colorString[2], so quality must be at least
		// 1.
		PetType.text = UICommon.colorString [petBaseData.quality-1] + petBaseData.name;
		PetUIComman.SetStar (star, petBaseData.starLv);
		PetProfession.text = ((PetProfessionEnum)petBaseData.professionId).ToString();
		TotalGold.text = "金币: " + GameDataCenter.GetInstance().playerData.money.ToString();
		// The float cast makes the division fractional. For example, curExp 30 and maxExp 120 give
		// a slider value of 0.25.
		BloodBar.sliderValue = (float)GameDataCenter.GetInstance().curSelectPet.curExp / GameDataCenter.GetInstance().curSelectPet.maxExp;
		Experience.text = GameDataCenter.GetInstance().curSelectPet.curExp.ToString() + "/" + GameDataCenter.GetInstance().curSelectPet.maxExp;
		ShowEvolutionLabel.text = GameDataCenter.GetInstance().curSelectPet.refineryCount.ToString() + "阶进化";
	}
}

public class EquipMentUIData{
	public GameObject closeButton;
	public GameObject petItemGrid;

	public EquipMentUIData(Transform parent){
		closeButton=parent.FindChild("moneyOBj/ReturnButton").gameObject;
		// The grid is looked up from the parent's parent, in the ViewPet branch beside the given
		// transform.
		petItemGrid=parent.parent.FindChild("ViewPet/Panel/Grid").gameObject;
	}
}
