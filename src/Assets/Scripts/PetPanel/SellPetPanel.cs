/*
 * Runs the sell-pet screen. The bottom grid lists every pet whose isFight is not 1, and the top
 * grid lists the pets picked for sale, held in topPetList. Clicking a bottom icon toggles that pet
 * into or out of topPetList, adds or removes its top icon and adjusts the running sale total
 * m_gold. Clicking a top icon drops the pet and rebuilds the top grid. The sold button asks for
 * confirmation and sends PET_SOLD with the chosen ids, and SoldHandle then removes those pets from
 * the data center and rebuilds both grids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using MGResouce;
using GameMessgeHandle;

public class SellPetPanel : UIBass
{
	public UILabel money;
	public UILabel gold;
	/// <summary>
	/// Shows the sale total from m_gold, cast to int so the fraction is dropped.
	/// </summary>
	private UILabel soldGold;
	private UILabel selectPetNum;

	/// <summary>
	/// Pets chosen for sale. Both grids, the check marks and the total are all kept in step with
	/// this list.
	/// </summary>
	private List<PetBaseInfoDto> topPetList;
	private Transform bottomGrid;
	private Transform topGrid;
	/// <summary>
	/// Last pet clicked in the bottom grid, whether it was added or removed. The petInfo button
	/// reads it and SoldPetBtn clears it.
	/// </summary>
	private PetBaseInfoDto selectPet;
	/// <summary>
	/// Running sale total kept as a float. UpdateData rebuilds it from scratch and OnePetUpdateData
	/// adds or subtracts one pet at a time.
	/// </summary>
	private float m_gold;
	private List<PetBaseInfoDto> bottomPetList;

	public override void LoadObject()
	{
		base.LoadObject();
		// Init must come first: show and CreatePetList use the labels, the grids and topPetList
		// that Init sets up.
		Init();
		show();
	}

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		money = transform.FindChild("NGUIPixelFix/title/money").GetComponent<UILabel>();
		gold = transform.FindChild("NGUIPixelFix/title/gold").GetComponent<UILabel>();
		soldGold = transform.FindChild("NGUIPixelFix/right/soldgold").GetComponent<UILabel>();
		selectPetNum = transform.FindChild("NGUIPixelFix/left/selectPetNum").GetComponent<UILabel>();
		bottomGrid = transform.FindChild("NGUIPixelFix/bottom/Petpanel/grid");
		topGrid = transform.FindChild("NGUIPixelFix/left/PetPanel/grid");
		
		// Created here and not at declaration, so Init has to run before any grid is built.
		topPetList = new List<PetBaseInfoDto>();
		// All five buttons share Click, which chooses the action by the clicked object's name.
		UIEventListener.Get (transform.FindChild("NGUIPixelFix/title/return").gameObject).onClick += Click;
		UIEventListener.Get (transform.FindChild("NGUIPixelFix/left/Toggle").gameObject).onClick += Click;
		UIEventListener.Get(transform.FindChild("NGUIPixelFix/right/sold").gameObject).onClick += Click;
		UIEventListener.Get (transform.FindChild("NGUIPixelFix/bottom/petInfo").gameObject).onClick += Click;
		UIEventListener.Get(transform.FindChild("NGUIPixelFix/bottom/sort").gameObject).onClick += Click;
	}

	/// <summary>
	/// 显示
	/// </summary>
	public void show()
	{
		base.show();
		AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.SoldPet;
		// The bottom grid is built first. Its check marks are read from topPetList, which is still
		// empty on first show.
		CreatePetList(BottomPetList, bottomGrid, 6);
		CreatePetList(topPetList, topGrid, 8);
		UpdateMoney();
	}

	public void UpdateMoney()
	{
		money.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
		gold.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
	}

	/// <summary>
	/// Rebuilds the count label and the sale total from the whole of topPetList. A pet's total exp
	/// is the expNeed of the upgrade rows keyed j*10+2 for j from 1 to lv-1, plus curExp. A level-3
	/// pet reads keys 12 and 22.
	/// </summary>
	void UpdateData()
	{
		selectPetNum.text = topPetList.Count.ToString();
		float gold = 0;
		for (int i = 0; i < topPetList.Count; i++)
		{
			int exp = 0;
			for (int j = 1; j < topPetList[i].lv; j++)
			{
				ExpUpGradeMoudleData expData = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(j * 10 + 2, common.CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
				exp += expData.expNeed;
			}
			Debug.Log("exp: " + exp);
			exp += topPetList[i].curExp;
			// Price is (700*starLv*starLv/2 + exp)/1.2. For starLv 2 and exp 100: (1400+100)/1.2 =
			// 1250.
			gold += (700 * topPetList[i].starLv * topPetList[i].starLv / 2 + exp) / 1.2f;
		}
		soldGold.text = ((int)gold).ToString();
		m_gold = gold;
	}

	/// <summary>
	/// Updates m_gold by one pet with the same formula as UpdateData, adding when isAdd is true and
	/// subtracting otherwise. Adding and then removing the same unchanged pet restores the earlier
	/// total. The count label assumes topPetList has already been changed.
	/// </summary>
	void OnePetUpdateData(PetBaseInfoDto petBase, bool isAdd)
	{
		selectPetNum.text = topPetList.Count.ToString();
		int exp = 0;
		for (int i = 1; i < petBase.lv; i++)
		{
			ExpUpGradeMoudleData expData = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(i * 10 + 2, common.CsvType.CSV_TYPE_EXPUPGRADE) as ExpUpGradeMoudleData;
			exp += expData.expNeed;
		}
		Debug.Log("exp: " + exp);
		exp += petBase.curExp;
		if (isAdd)
		{
			m_gold += (700 * petBase.starLv * petBase.starLv / 2 + exp) / 1.2f;
		}
		else
		{
			m_gold -= (700 * petBase.starLv * petBase.starLv / 2 + exp) / 1.2f;
		}
		soldGold.text = ((int)m_gold).ToString();
	}

	/// <summary>
	/// 底部宠物列表 即没拖出下隶属宠物
	/// </summary>
	List<PetBaseInfoDto> BottomPetList
	{
		// Builds a new list on every read from the data center's pet list, keeping only pets whose
		// isFight is not 1.
		get
		{
			List<PetBaseInfoDto> pets = new List<PetBaseInfoDto>();
			foreach (PetBaseInfoDto petBase in AppUtility.Singleton<GameDataCenter>.GetInstance().PetBassList)
			{
				if (petBase.isFight != 1)
				{
					pets.Add(petBase);
				}
			}

			return pets;
		}
		set
		{
			bottomPetList = value;
		}
	}

	/// <summary>
	/// 一星列表
	/// </summary>
	List<PetBaseInfoDto> OneStarPetList
	{
		// Like BottomPetList, but it also requires starLv 1. The Toggle button uses it to select
		// every one-star pet at once.
		get
		{
			List<PetBaseInfoDto> pets = new List<PetBaseInfoDto>();
			foreach (PetBaseInfoDto petBase in AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList)
			{
				if (petBase.starLv == 1 && petBase.isFight != 1)
				{
					pets.Add(petBase);
				}
			}

			return pets;
		}
	}

	/// <summary>
	/// 创建宠物列表
	/// </summary>
	/// <param name="petList"></param>
	private void CreatePetList(List<PetBaseInfoDto> petList, Transform PetGrid, int maxdragNum)
	{
		if (PetGrid == null)
		{
			return;
		}

		GameObject go = gameGlobal.g_IconData.CommonPetItem;
		DestorChildren(PetGrid);
		
		// Each icon is named by its list index i.
		for (int i = petList.Count - 1; i >= 0; i--)
		{
			PetBaseInfoDto petBase = petList[i];
			if (petBase.isFight == 1)
			{
				continue;
			}
			
			GameObject obj = Instantiate(go) as GameObject;
			if (obj.transform.GetComponent<SelectPet>() == null)
			{
				obj.AddComponent<SelectPet>();
			}
			if (obj.transform.GetComponent<UIDragScrollView>() == null)
			{
				obj.AddComponent<UIDragScrollView>();
			}
			obj.GetComponent<UIDragScrollView>().draggablePanel = PetGrid.parent.GetComponent<UIScrollView>();

			if (obj.GetComponent<UIToggle>() == null)
			{
				obj.AddComponent<UIToggle>();
			}
			obj.GetComponent<UIToggle>().group = maxdragNum;
			obj.GetComponent<UIToggle>().startsChecked = false;
			
			obj.transform.GetComponent<SelectPet>().m_Index = petBase.id;
			obj.transform.parent = PetGrid;
			obj.transform.localPosition = new Vector3(0, 0, -1);
			obj.transform.localScale = Vector3.one;
			// A bottom icon gets its check mark shown when its id is already in topPetList, so
			// picks survive a rebuild such as a sort.
			if (maxdragNum == 6)
			{
				UIEventListener.Get(obj).onClick += PetClick;
				bool isSelect = false;
				for (int j = 0; j < topPetList.Count; j++)
				{
					if (topPetList[j].id == petBase.id)
					{
						obj.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
						isSelect = true;
					}
				}
				
				if (!isSelect)
				{
					obj.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(false);
				}
			}
			if (maxdragNum == 8)
			{
				UIEventListener.Get(obj).onClick += PetCancelClick;
			}
			obj.SetActive(true);
			//宠物信息
			AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(obj.transform, petBase, true);
			//quality et zhiye没用
			obj.transform.FindChild("Out/quality").gameObject.SetActive(false);
			obj.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
			obj.transform.FindChild("Out/Evolv").gameObject.SetActive(false);
			obj.name = i.ToString();
		}
		// Scrolling is turned off when the whole list fits, meaning the count is at most
		// maxdragNum.
		if (petList.Count <= maxdragNum)
		{
			PetGrid.parent.GetComponent<UIScrollView>().enabled = false;
		}
		else
		{
			PetGrid.parent.GetComponent<UIScrollView>().enabled = true;
		}
		PetGrid.GetComponent<UIGrid>().repositionNow = true;
		// The top grid recomputes the whole total. The bottom grid instead resets its scroll panel
		// position and clip offset.
		if (maxdragNum == 8)
		{
			UpdateData();
		}
		else if (maxdragNum == 6)
		{
			PetGrid.parent.localPosition = new Vector3(-10.97171f, -249, 0);
			PetGrid.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// 添加选中的卖出的宠物
	/// </summary>
	/// <param name="petBase"></param>
	/// <param name="PetGrid"></param>
	/// <param name="maxdragNum"></param>
	private void AddSoldPet(PetBaseInfoDto petBase, Transform PetGrid, int maxdragNum)
	{
		if (PetGrid == null)
		{
			return;
		}
		if (petBase.isFight == 1)
		{
			return;
		}

		GameObject go = gameGlobal.g_IconData.CommonPetItem;
		GameObject obj = Instantiate(go) as GameObject;
		if (obj.transform.GetComponent<SelectPet>() == null)
		{
			obj.AddComponent<SelectPet>();
		}
		if (obj.transform.GetComponent<UIDragScrollView>() == null)
		{
			obj.AddComponent<UIDragScrollView>();
		}
		obj.GetComponent<UIDragScrollView>().draggablePanel = PetGrid.parent.GetComponent<UIScrollView>();

		if (obj.GetComponent<UIToggle>() == null)
		{
			obj.AddComponent<UIToggle>();
		}
		obj.GetComponent<UIToggle>().group = maxdragNum;
		obj.GetComponent<UIToggle>().startsChecked = false;
		
		obj.transform.GetComponent<SelectPet>().m_Index = petBase.id;
		obj.transform.parent = PetGrid;
		obj.transform.localPosition = new Vector3(0, 0, -1);
		obj.transform.localScale = Vector3.one;
		if (maxdragNum == 6)
		{
			UIEventListener.Get(obj).onClick += PetClick;
			bool isSelect = false;
			for (int j = 0; j < topPetList.Count; j++)
			{
				if (topPetList[j].id == petBase.id)
				{
					obj.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
					isSelect = true;
				}
			}
			
			if (!isSelect)
			{
				obj.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(false);
			}
		}
		if (maxdragNum == 8)
		{
			UIEventListener.Get(obj).onClick += PetCancelClick;
		}
		obj.SetActive(true);
		//宠物信息
		AppUtility.Singleton<GameDataCenter>.GetInstance().SetPetIconAttr(obj.transform, petBase, true);
		//quality et zhiye没用
		obj.transform.FindChild("Out/quality").gameObject.SetActive(false);
		obj.transform.FindChild("Out/zhiye").gameObject.SetActive(false);
		obj.transform.FindChild("Out/Evolv").gameObject.SetActive(false);
		
		// PetClick adds the pet to topPetList before calling here, so this name is the new count.
		// With two pets already chosen, the new icon is named "3".
		obj.name = topPetList.Count.ToString();

		if (topPetList.Count <= maxdragNum)
		{
			PetGrid.parent.GetComponent<UIScrollView>().enabled = false;
		}
		else
		{
			PetGrid.parent.GetComponent<UIScrollView>().enabled = true;
		}
		PetGrid.GetComponent<UIGrid>().repositionNow = true;
		if (maxdragNum == 8)
		{
			OnePetUpdateData(petBase, true);
		}
		else if (maxdragNum == 6)
		{
			PetGrid.parent.localPosition = new Vector3(-10.97171f, -249, 0);
			PetGrid.parent.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
		}
	}

	/// <summary>
	/// 删除选中的卖出的宠物
	/// </summary>
	/// <param name="petBase"></param>
	/// <param name="PetGrid"></param>
	/// <param name="maxdragNum"></param>
	private void CancelSoldPet(PetBaseInfoDto petBase, Transform PetGrid, int maxdragNum)
	{
		if (PetGrid == null)
		{
			return;
		}
		if (petBase.isFight == 1)
		{
			return;
		}
		for (int i = 0; i < topGrid.GetChildCount(); i++)
		{
			if (topGrid.GetChild(i).gameObject.GetComponent<SelectPet>().m_Index == petBase.id)
			{
				GameObject.Destroy(topGrid.GetChild(i).gameObject);
			}
		}
		PetGrid.GetComponent<UIGrid>().repositionNow = true;
		OnePetUpdateData(petBase, false);
	}
	/// <summary>
	/// Membership is tested by id, not by reference. A pet already chosen is removed and loses its
	/// check mark; otherwise it is added and checked.
	/// </summary>
	void PetClick(GameObject go)
	{
		string id = go.GetComponent<SelectPet>().m_Index;
		PetBaseInfoDto petBase = AppUtility.Singleton<GameDataCenter>.GetInstance().GetMyPetByID(id);
		bool isAdd = true;
		foreach (PetBaseInfoDto pet in topPetList)
		{
			if (pet.id == id)
			{
				isAdd = false;
			}
		}
		if (isAdd)
		{
			go.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
			topPetList.Add(petBase);
			AddSoldPet(petBase, topGrid, 8);
		}
		else
		{
			go.transform.FindChild("Out/Sprite (gou)").gameObject.SetActive(false);
			topPetList.Remove(petBase);
			CancelSoldPet(petBase, topGrid, 8);
		}

		selectPet = petBase;
	}

	/// <summary>
	/// Removes the pet and rebuilds the entire top grid, which also recomputes the total. It then
	/// clears the check mark on the matching bottom icon.
	/// </summary>
	void PetCancelClick(GameObject go)
	{
		string id = go.GetComponent<SelectPet>().m_Index;
		PetBaseInfoDto petBase = AppUtility.Singleton<GameDataCenter>.GetInstance().GetMyPetByID(id);
		topPetList.Remove(petBase);
		CreatePetList(topPetList, topGrid, 8);
		for (int i = 0; i < bottomGrid.GetChildCount(); i++)
		{
			if (bottomGrid.GetChild(i).gameObject.GetComponent<SelectPet>().m_Index == id)
			{
				bottomGrid.GetChild(i).FindChild("Out/Sprite (gou)").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each child is detached before Destroy because Unity only destroys objects at the end of the
	/// frame. Detaching removes them from the grid right away, so a rebuild in the same frame does
	/// not count them.
	/// </summary>
	public void DestorChildren(Transform parent)
	{
		int len = parent.GetChildCount();
		for (int i = len - 1; i >= 0; i--)
		{
			Transform go = parent.GetChild(i);
			parent.GetChild(i).parent = null;
			go.gameObject.SetActive(false);
			Destroy(go.gameObject);
		}
	}

	void Click(GameObject go)
	{
        gameGlobal.ClickEffect(go);

		if (go.name.Equals("return"))
		{
			// 退回招募点主界面
			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
			gameGlobal.gRecruitPetUI();
		}
		else if (go.name.Equals("Toggle"))
		{
			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
			// When on, the selection is replaced with every one-star non-fighting pet. Clear
			// empties the old list object before the reference is swapped.
			if (go.GetComponent<UIToggle>().value)
			{
				topPetList.Clear();
				topPetList = OneStarPetList;
				CreatePetList(topPetList, topGrid, 8);
				SelectOneStarBottomList(true);
			}
			else
			{
				topPetList.Clear();
				CreatePetList(topPetList, topGrid, 8);
				SelectOneStarBottomList(false);
			}
		}
		else if (go.name.Equals("sold"))
		{
			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
			// An empty selection shows string 325 and stops there.
			if (topPetList.Count == 0)
			{
				gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(325));
				return;
			}
			// Any pet at starLv 3 or higher switches the confirm dialog to string 327 instead of
			// 326. Both dialogs call SoldPetBtn on confirm.
			bool hasThreeStarPet = false;
			foreach (PetBaseInfoDto p in topPetList)
			{
				if (p.starLv >= 3)
				{
					hasThreeStarPet = true;
				}
			}
			if (hasThreeStarPet)
			{
				gameGlobal.g_Show.Show (string.Empty, gameGlobal.GetStr (327), SoldPetBtn);
			}
			else
			{
				gameGlobal.g_Show.Show (string.Empty, gameGlobal.GetStr (326), SoldPetBtn);
			}
		}
		else if (go.name.Equals("petInfo")) 
		{
			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
			// Needs a pet clicked since the last sale. It then asks the server to show that pet by
			// id.
			if (selectPet == null)
			{
				gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(325));
				return;
			}
			Dictionary<string, object> param = new Dictionary<string, object>();
			param["petId"] = selectPet.id;

			main.SendNetMessage(BuildingMessageRegister.PET_SHOW_PET,param);
		}
		else if (go.name.Equals("sort"))
		{

			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
			Sort();
		}


	}

	/// <summary>
	/// Bottom-grid counterpart of the Toggle. With isSelect true it checks exactly the starLv 1
	/// icons, and with false it unchecks every icon. It matches OneStarPetList because the bottom
	/// grid holds only non-fighting pets.
	/// </summary>
	void SelectOneStarBottomList(bool isSelect)
	{
		for (int i = 0; i < bottomGrid.GetChildCount(); i++)
		{
			string id = bottomGrid.GetChild(i).gameObject.GetComponent<SelectPet>().m_Index;
			PetBaseInfoDto petBase = AppUtility.Singleton<GameDataCenter>.GetInstance().GetMyPetByID(id);
			if (petBase.starLv == 1 && isSelect)
			{
				bottomGrid.GetChild(i).FindChild("Out/Sprite (gou)").gameObject.SetActive(true);
			}
			else
			{
				bottomGrid.GetChild(i).FindChild("Out/Sprite (gou)").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sends only the ids of topPetList. The lists and grids stay unchanged until SoldHandle runs.
	/// </summary>
	void SoldPetBtn()
	{
		PetSoldDto param = new PetSoldDto();
		List<string> petIds = new List<string>();
		for (int i = 0; i < topPetList.Count; i++)
		{
			petIds.Add(topPetList[i].id);
		}
		Dictionary<string, object> det = new Dictionary<string, object>();
		det["petIds"] = petIds;
		main.SendNetMessage(BuildingMessageRegister.PET_SOLD, det);
		selectPet = null;
	}

	/// <summary>
	/// Opens the shared sort panel and registers SortCallback on the data center, which hands back
	/// the pets in the chosen order.
	/// </summary>
	void Sort()
	{
		gameGlobal.InitSortPetPanel ();
		AppUtility.Singleton<GameDataCenter>.GetInstance().m_callBackFun = SortCallback;
	}

	/// <summary>
	/// Only the bottom grid is rebuilt. Check marks come back from topPetList, and the selection is
	/// not touched.
	/// </summary>
	void SortCallback(List<PetBaseInfoDto> petList)
	{
		//排序处理方法
		CreatePetList(petList, bottomGrid, 6);
	}

	/// <summary>
	/// Removes each sold pet from the data center's list and rebuilds the bottom grid from what
	/// remains. Clearing topPetList before rebuilding the top grid lets UpdateData reset the count
	/// and the total to 0.
	/// </summary>
	public void SoldHandle(List<string> petIds)
	{
		for (int i = 0; i < petIds.Count; i++)
		{
			PetBaseInfoDto pet = AppUtility.Singleton<GameDataCenter>.GetInstance().GetMyPetByID(petIds[i]);
			AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Remove(pet);
		}

		CreatePetList(BottomPetList, bottomGrid, 6);
		topPetList.Clear();
		CreatePetList(topPetList, topGrid, 8);
	}

}
