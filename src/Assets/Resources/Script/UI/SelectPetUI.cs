/*
 * Lists the player's pets as tappable tiles for picking one pet or a set of pets for the panel
 * stored in scrPanel. show copies the source panel's current choice into its own selectedPet or a
 * fresh selectedPets list, destroys the old tiles and rebuilds them. The whole pet list is first
 * sorted by a combined quality, star and attack key, then filtered and sometimes re-sorted
 * according to scrPanel.name. Each tile is a SelectPetButton recorded in buttonMap, which the
 * tiles use to move the highlight and update the count label; SelectPetOKButton later hands the
 * result back to scrPanel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选择宠物界面
/// </summary>
public class SelectPetUI : UIBass,SelectPetInterface {
	//选择的宠物列表
	GameLogical.GameEnitity.PetBaseInfoDto selectIndex;
	List<GameLogical.GameEnitity.PetBaseInfoDto> selectIndexList;
	//是否是单选
	public bool isSelectOne;
	//具体来源界面
	public UIBass scrPanel;
	public UITable seletPetTable;
	//宠物与对应于它的按钮
	public Dictionary<GameLogical.GameEnitity.PetBaseInfoDto , SelectPetButton> buttonMap;
	//是否点击宠物选择确认按钮
	public bool isSelectPetOKButtonClicked;
	//需求宠物数量显示文字
	private UILabel NeededPetNum;
	//最大星级,攻击
	private int maxStar = 7;
	/// <summary>
	/// Overwritten by Sort with a value taken from the listed pets before it is used as a weight.
	/// </summary>
	private int maxAttack = 10000;
	private int maxLevel = 1000;


	public GameLogical.GameEnitity.PetBaseInfoDto selectedPet { get{ return selectIndex; } set{ selectIndex = value; } }
	public List<GameLogical.GameEnitity.PetBaseInfoDto> selectedPets { get{ return selectIndexList; }set{ selectIndexList = value; } }

	/// <summary>
	/// 显示
	/// </summary>
	public override void show()
	{
		//初始化
		if(selectIndexList == null)
		{
			// The label lookup and list creation run only on the first show.
			NeededPetNum = transform.FindChild("NGUIPilexFix/NeededPetNum").GetComponent<UILabel>();
			NeededPetNum.enabled = false;
			selectIndexList = new List<GameLogical.GameEnitity.PetBaseInfoDto>();
		}
		//拷贝由来源界面产生的宠物列表
		if(isSelectOne == false)
		{
			// A new list is built so tile taps do not change the source panel's list until the OK
			// button hands this one back.
			List<GameLogical.GameEnitity.PetBaseInfoDto> tempList = (scrPanel as SelectPetInterface).selectedPets;
			selectedPets = new List<GameLogical.GameEnitity.PetBaseInfoDto>();
			for(int i = 0 ; i < tempList.Count ; i++)
			{
				selectedPets.Add(tempList[i]);
			}
		}
		else
		{
			// In single mode the source's chosen pet becomes the one highlighted when tiles are
			// built.
			selectedPet = (scrPanel as SelectPetInterface).selectedPet;
		}
		//宠物与对应于它的按钮
		buttonMap = new Dictionary<GameLogical.GameEnitity.PetBaseInfoDto, SelectPetButton>();
		//获取精灵列表控件
		seletPetTable = transform.FindChild("SelectPetPanel/Table").GetComponent("UITable") as UITable;
		//将列表中的精灵清空
		for(int i = 0 ; i < seletPetTable.transform.GetChildCount() ; i ++)
		{
			// Destroy is deferred to the end of the frame, so the child count stays steady while
			// this loop runs.
			Destroy(seletPetTable.transform.GetChild(i).gameObject);
		}
		//将按钮字典清空
		buttonMap.Clear();
		//具体需求宠物放置
		ShowAllPet();
		//重新排序界面
		seletPetTable.repositionNow = true;
		//显示界面
		gameObject.SetActive(true);
	}

	/// <summary>
	/// 隐藏
	/// </summary>
	public override void hide()
	{
		//将列表中的精灵清空
		seletPetTable = transform.FindChild("SelectPetPanel/Table").GetComponent("UITable") as UITable;
		// Tiles are destroyed on hide as well, and both lookups are repeated so hide does not
		// depend on anything show cached.
		for(int i = 0 ; i < seletPetTable.transform.GetChildCount() ; i ++)
		{
			Destroy(seletPetTable.transform.GetChild(i).gameObject);
		}
		//隐藏数量提示
		NeededPetNum = transform.FindChild("NGUIPilexFix/NeededPetNum").GetComponent<UILabel>();
		NeededPetNum.enabled = false;
		//隐藏界面
		gameObject.SetActive(false);
	}

	//所有需求宠物放置
	private void ShowAllPet()
	{
		//获取所有宠物
		List<GameLogical.GameEnitity.PetBaseInfoDto> allPet = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList;
		//宠物列表排序
		Sort(allPet);
		//准备过滤宠物，过滤掉需求宠物
		FindSuitablePet(allPet);
	}

	/// <summary>
	/// 显示精灵
	/// </summary>
	/// <param name="petBaseInfoDto">精灵数据</param>
	/// <param name="parent">精灵的父类按钮</param>
	public void ShowPet(GameLogical.GameEnitity.PetBaseInfoDto petBaseInfoDto , GameObject parent)
	{
		//获取资源
		GameObject rescoure = gameGlobal.g_rescoureMgr.GetGameObjectResource("SelectPetItem");
		AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(rescoure);
		//实例化资源
		GameObject itemObject = Instantiate(rescoure) as GameObject;
		itemObject.transform.parent = parent.transform;
		itemObject.transform.localScale = Vector3.one;
		itemObject.transform.localPosition = Vector3.zero;
		//添加按钮脚本类
		SelectPetButton button = itemObject.GetComponent("SelectPetButton") as SelectPetButton;
		// index must be set before AddShowPet, which reads it for the highlight, the model and the
		// stars.
		button.index = petBaseInfoDto;
		button.AddShowPet();
		//添加容器
		buttonMap.Add(petBaseInfoDto , button);
		//显示精灵星星和名字
		PetUIComman.SetStar(itemObject.transform.FindChild("star") , petBaseInfoDto.starLv);
		// The name colour comes from colorString at quality - 1, so quality must be at least 1.
		itemObject.transform.FindChild("NameText").GetComponent<UILabel>().text = UICommon.colorString[petBaseInfoDto.quality - 1 ] + petBaseInfoDto.name;
		itemObject.transform.FindChild("NumText").GetComponent<UILabel>().text = petBaseInfoDto.lv.ToString();
	}

	//从排序好的宠物列表中剔除特定条件的宠物
	private void FindSuitablePet(List<GameLogical.GameEnitity.PetBaseInfoDto> sourcePetList)
	{
		int length = sourcePetList.Count;
		//获取来源界面，判断不同显示
		switch(scrPanel.name)
		{
			//技能升级界面挑选
			case "SkillUpPanel":
			{
				SkillUpPanelSelect(sourcePetList);
				break;
			}
			//改变宠物界面挑选
			case "ChangePetPanel":
			{
				ChangePetPanelSelect(sourcePetList);
				break;
			}
			//默认界面挑选
			default:
			{
				//遍历宠物列表
				for(int i = 0 ; i < length ; i++)
				{
					// For any other source, single mode lists every pet, while multi mode skips
					// pets with non-zero isFight and the grade-up screen's current pet.
					if(isSelectOne)
					{
						ShowPet(sourcePetList[i] , seletPetTable.gameObject);
					}
					else
					{
						//找到不是参加组队的宠物
						if(sourcePetList[i].isFight == 0)
						{
							if(sourcePetList[i] != gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex)
							{
								ShowPet(sourcePetList[i] ,  seletPetTable.gameObject);
							}
						}
					}
				}
				break;
			}
		}
	}

	//改变宠物界面挑选
	private void ChangePetPanelSelect(List<GameLogical.GameEnitity.PetBaseInfoDto> sourcePetList)
	{
		int i = 0;
		SelectPetInterface target = scrPanel as SelectPetInterface;
		int length = sourcePetList.Count;
		//单选
		if(isSelectOne)
		{
			//遍历宠物列表
			for(i = 0 ; i < length ; i++)
			{
				//列出所有宠物
				ShowPet(sourcePetList[i] ,  seletPetTable.gameObject);
			}
		}
		else
		{
			// The count label is shown only for multi-select.
			NeededPetNum.enabled = true;
			//刷新需求数量
			UpdateNumLabelChangePet();
			//宠物列表排序，由低等级向高等级排序
			ChangePetPanelsort(sourcePetList);
			//遍历宠物列表
			for(i = 0 ; i < length ; i++)
			{
				//找到不是参加组队的宠物
				if(sourcePetList[i].isFight == 0)
				{
					//找到技能符合条件的宠物，并排除自己选择的宠物
					if(sourcePetList[i] != target.selectedPet)
					{
						// A pet is offered only if it is in no team, is not the pet being changed,
						// and its petBaseId as text equals curSelectPet.changeRequestPetId.
						if(sourcePetList[i].petBaseId.ToString() == AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.changeRequestPetId)
						{
							ShowPet(sourcePetList[i] ,  seletPetTable.gameObject);
						}
					}
				}
			}
		}
	}

	//技能升级界面挑选
	private void SkillUpPanelSelect(List<GameLogical.GameEnitity.PetBaseInfoDto> sourcePetList)
	{
		int i = 0;
		SelectPetInterface target = scrPanel as SelectPetInterface;
		int length = sourcePetList.Count;
		//单选
		if(isSelectOne)
		{
			//遍历宠物列表
			for(i = 0 ; i < length ; i++)
			{
				//列出所有宠物
				ShowPet(sourcePetList[i] , seletPetTable.gameObject);
			}
		}
		else
		{
			
			NeededPetNum.enabled = true;
			//刷新需求数量
			UpdateNumLabelSkill();
			//宠物列表排序，由低等级向高等级排序
			SkillUpSort(sourcePetList);
			//遍历宠物列表
			for(i = 0 ; i < length ; i++)
			{
				// The required quality is the current skill's seat plus one, e.g. seat 2 accepts
				// only quality 3 pets; the value does not change inside the loop.
				int quality = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.skillDtoList[gameGlobal.g_petUI.skillUpUI.currentIndex].seat + 1;

				//找到不是参加组队的宠物
				if(sourcePetList[i].isFight == 0)
				{
					//找到技能符合条件的宠物，并品质相同
					if(quality == sourcePetList[i].quality)
					{
						ShowPet(sourcePetList[i] , seletPetTable.gameObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// 刷新改变宠物界面的宠物数量
	/// </summary>
	public void UpdateNumLabelChangePet()
	{
		SelectPetInterface target = scrPanel as SelectPetInterface;
		// Shows the picked count over curSelectPet.count, the same figure the change screen's OK
		// button compares against.
		NeededPetNum.text = "已选择" + selectedPets.Count + "/" + AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.count +"只";
	}

	//宠物列表排序(改变宠物界面)
	private void ChangePetPanelsort(List<GameLogical.GameEnitity.PetBaseInfoDto> sourcePetList)
	{
		GameLogical.GameEnitity.PetBaseInfoDto temp;
		int length = sourcePetList.Count;
		for(int i = 0 ; i < length ; i++)
		{
			for(int k = 0 ; k < length - i - 1; k++)
			{
				// Bubble sort ascending by lv; the strict comparison keeps equal levels in the
				// order Sort gave them.
				if(sourcePetList[k].lv > sourcePetList[k + 1].lv)
				{
					temp = sourcePetList[k];
					sourcePetList[k] = sourcePetList[k + 1];
					sourcePetList[k + 1] = temp;
				}
			}
		}
	}

	/// <summary>
	/// 刷新技能升级界面的宠物数量
	/// </summary>
	public void UpdateNumLabelSkill()
	{
		SelectPetInterface target = scrPanel as SelectPetInterface;
		NeededPetNum.text = "已选择" + selectedPets.Count + "/" + (gameGlobal.g_petUI.skillUpUI.currentSkillMoudleData.level + 1) +"只";
	}

	//宠物列表排序
	public void Sort(List<GameLogical.GameEnitity.PetBaseInfoDto> PetBaseInfoDtoList)
	{
		GameLogical.GameEnitity.PetBaseInfoDto temp;
		var valueI = 0;
		var valueIPlus = 0;
		int length = PetBaseInfoDtoList.Count;
		//获取最大攻击力
		this.maxAttack = FindMaxAttack(PetBaseInfoDtoList);
		for(int i = 0 ; i < length ; i++)
		{
			for(int k = 0 ; k < length - i - 1; k++)
			{
				//获取当前攻击力
				valueI = PetBaseInfoDtoList[k].quality * maxStar * maxAttack + PetBaseInfoDtoList[k].starLv * maxAttack  + PetBaseInfoDtoList[k].attack;
				valueIPlus = PetBaseInfoDtoList[k + 1].quality * maxStar * maxAttack + PetBaseInfoDtoList[k + 1].starLv * maxAttack + PetBaseInfoDtoList[k + 1].attack;
				// Swapping when the left key is smaller moves larger keys forward, so the list
				// ends up strongest first.
				if(valueI < valueIPlus)
				{
					temp = PetBaseInfoDtoList[k];
					PetBaseInfoDtoList[k] = PetBaseInfoDtoList[k + 1];
					PetBaseInfoDtoList[k + 1] = temp;
				}
			}
		}
	}

	//宠物列表排序（技能界面）
	private void SkillUpSort(List<GameLogical.GameEnitity.PetBaseInfoDto> PetBaseInfoDtoList)
	{
		GameLogical.GameEnitity.PetBaseInfoDto temp;
		var valueI = 0;
		var valueIPlus = 0;
		int length = PetBaseInfoDtoList.Count;
		//获取最大攻击力
		this.maxAttack = FindMaxAttack(PetBaseInfoDtoList);
		for(int i = 0 ; i < length ; i++)
		{
			for(int k = 0 ; k < length - i - 1; k++)
			{
				// Key is lv × 7 + starLv, sorted ascending: lv 9 with star 6 gives 69 and comes
				// before lv 10 with star 3 at 73.
				valueI = (int)PetBaseInfoDtoList[k].lv * (int)maxStar + (int)PetBaseInfoDtoList[k].starLv;
				valueIPlus = (int)PetBaseInfoDtoList[k + 1].lv * (int)maxStar + (int)PetBaseInfoDtoList[k + 1].starLv;
				if(valueI > valueIPlus)
				{
					temp = PetBaseInfoDtoList[k];
					PetBaseInfoDtoList[k] = PetBaseInfoDtoList[k + 1];
					PetBaseInfoDtoList[k + 1] = temp;
				}
			}
		}
	}

	//计算期中最大攻击力
	private int FindMaxAttack(List<GameLogical.GameEnitity.PetBaseInfoDto> PetBaseInfoDtoList)
	{
		int value = 0;
		for(int i = 0 ; i < PetBaseInfoDtoList.Count ; i++)
		{
			value = Mathf.Max(PetBaseInfoDtoList[i].attack,value);
		}
		// Returns the highest attack plus one, and 1 for an empty list.
		return value+1;
	}

}
