/*
 * Handles a tap on one pet tile in the pet picker and fills the tile with the pet's model and
 * stars. In multi-select mode a tap toggles the pet in the picker's selectedPets, refuses
 * additions once the source panel's required count is reached, then refreshes the count label. In
 * single-select mode it moves the highlight from the previously chosen tile, found through the
 * picker's buttonMap, to this one. AddShowPet must run after index is set, since it reads index
 * for the highlight, the model and the star count.
 */
using UnityEngine;

/// <summary>
/// 选择宠物界面，宠物按钮控件
/// </summary>
public class SelectPetButton : MonoBehaviour
{
	//宠物数据
	public GameLogical.GameEnitity.PetBaseInfoDto index;
	//显示选中框
	public GameObject claspGameObject;

	//获取选择精灵界面
	private SelectPetInterface sourcePanel {get{ return gameGlobal.g_petUI.selectPetUI;}}

	/// <summary>
	/// 点击选择
	/// </summary>
	void OnClick()
	{
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance ().MusicClips ("UI034");
		//判断是否当前界面有多选
		if(gameGlobal.g_petUI.selectPetUI.isSelectOne == false)
		{
			if(sourcePanel.selectedPets.Contains(index))
			{
				claspGameObject.SetActive(false);
				sourcePanel.selectedPets.Remove(index);
			}
			else
			{
				//若是技能界面，则超过所需宠物数目则不可在添加宠物，若是改变宠物界面，则超过所需宠物数目则不可在添加宠物
				if(gameGlobal.g_petUI.selectPetUI.scrPanel.name == "SkillUpPanel")
				{
					// For skill upgrade the cap is the skill's level plus one, e.g. a level 2
					// skill accepts at most 3 pets; a tap at the cap does nothing.
					if(gameGlobal.g_petUI.skillUpUI.currentSkillMoudleData.level + 1 == sourcePanel.selectedPets.Count)
					{
						return;
					}
				}
				if(gameGlobal.g_petUI.selectPetUI.scrPanel.name == "ChangePetPanel")
				{
					// For pet change the cap is curSelectPet.count, matching the count the OK
					// button on the change screen requires.
					if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.count == sourcePanel.selectedPets.Count)
					{
						return;
					}
				}
				claspGameObject.SetActive(true);
				sourcePanel.selectedPets.Add(index);
			}
			//更新所需宠物数目
			if(gameGlobal.g_petUI.selectPetUI.scrPanel.name == "SkillUpPanel")
			{
				gameGlobal.g_petUI.selectPetUI.UpdateNumLabelSkill();
			}
			else if(gameGlobal.g_petUI.selectPetUI.scrPanel.name == "ChangePetPanel")
			{
				gameGlobal.g_petUI.selectPetUI.UpdateNumLabelChangePet();
			}
		}
		else
		{
			if(sourcePanel.selectedPet != null)
			{
				//若是同一选择，则不需移除掉前面选择的，否则 则移除掉前面选择的
				if(sourcePanel.selectedPet != index)
				{
					// buttonMap only holds tiles built by the picker's latest show, so if the
					// earlier pet has no tile the indexer throws.
					SelectPetButton obj = gameGlobal.g_petUI.selectPetUI.buttonMap[sourcePanel.selectedPet];
					obj.claspGameObject.SetActive(false);
				}
				// The multi-select list is emptied so only the single selectedPet remains chosen.
				sourcePanel.selectedPets.Clear();
			}
			claspGameObject.SetActive(true);
			sourcePanel.selectedPet = index;
		}
	}

	/// <summary>
	/// 添加显示精灵
	/// </summary>
	public void AddShowPet()
	{
		claspGameObject = transform.FindChild("Clasp").gameObject;
		//是否可以多选宠物
		if(((SelectPetUI)sourcePanel).isSelectOne)
		{
			//判断宠物是否在列表中
			if(gameGlobal.g_petUI.selectPetUI.selectedPet == index)
			{
				claspGameObject.SetActive(true);
			}
			else
			{
				claspGameObject.SetActive(false);
			}
		}
		else
		{
			//判断宠物是否在列表中
			if(gameGlobal.g_petUI.selectPetUI.selectedPets.Contains(index))
			{
				claspGameObject.SetActive(true);
			}
			else
			{
				claspGameObject.SetActive(false);
			}
		}
		//获取资源
		GameLogical.GameEnitity.PetBaseInfoDto dto = index;
		AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(dto);
		// With no resource row for imageId the error is logged and the method returns, so the tile
		// gets neither a model nor star setup.
		if(!AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(dto.imageId))
		{
			AppUtility.Singleton<common.debug>.GetInstance().Error("Can not find resouce:" + dto.imageId);
			return;
		}
		GameLogical.ResourceMoudleData moudle = AppUtility.Singleton<common.fileMgr>.GetInstance().resouceCsvData.dataDic[dto.imageId] as GameLogical.ResourceMoudleData;
		//获取ai资源
		GameObject gameObject = gameGlobal.g_rescoureMgr.GetGameObjectResource(moudle.path);
		AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(gameObject);
		//小怪展示模型，没有光能产生器
		GameObject smallMonsterHead = gameObject.transform.FindChild(gameGlobal.CREATURE).gameObject;
		AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(smallMonsterHead);
		//实例化资源
		GameObject smallMonsterModel = Instantiate(smallMonsterHead) as GameObject;
		Vector3 scale = new Vector3();
		//此时监视面板直接会也为1，但资源实际上不为1
		scale = smallMonsterModel.transform.localScale;
		smallMonsterModel.transform.parent = transform;
		// Half of the prefab's own scale is kept, and z -1 places the model in front of the tile.
		smallMonsterModel.transform.localScale = scale * 0.5f;
		smallMonsterModel.transform.localPosition = new Vector3(0,0,-1);
		//此—UI在近裁剪面内，不能投影
		smallMonsterModel.collider.enabled = false;

		//设置星级
		UITable table = transform.FindChild("star").GetComponent("UITable") as UITable;
		// Star children 0 to 5 are toggled, so the star object needs at least six children; with
		// starLv 4 the first four show and the last two hide.
		for(int i = 0 ; i < 6 ; i++)
		{
			if(i < dto.starLv)
			{
				table.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				table.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
