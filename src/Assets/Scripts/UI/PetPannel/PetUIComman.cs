/*
 * Static helpers for the pet panels that put pet models into UI slots and drive the pet-selection
 * panel. ShowPet and ShowPetDetail clone a slot prefab, then add the pet's creature model and fill
 * in its name and level labels. ShowSelectPet does the same kind of model lookup into an emptied
 * slot. In both, the pet's imageId is looked up in the resource CSV table, the resource at that
 * path is loaded, and its CREATURE child is cloned. The remaining helpers show or hide a detail
 * view based on the selected pet, open the select panel, find a pet by id, and request all pets
 * from the server.
 */
using UnityEngine;
using common;
using GameLogical;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameMessgeHandle;

public class PetUIComman
{
    public static void Clear(Transform trans)
    {
        if (trans == null)
        {
            return;
        }
        // The count is read once; Unity's Destroy only takes effect at the end of the frame, so
        // GetChild(i) stays valid for every index, and SetActive(false) hides each child at once.
        int n = trans.childCount;
        for (int i = 0; i < n; i++)
        {
			trans.GetChild(i).gameObject.SetActive(false);
            GameObject.Destroy(trans.GetChild(i).gameObject);
        }
    }

    public static void SetStar(Transform star, int starnum)
    {
        for (int i = 0; i < 6; i++)
        {
            if (i < starnum)
            {
            }
        }
    }

    /// <summary>
    /// Refreshes the detail view with the panel's selected pet, or hides it when no pet is
    /// selected.
    /// </summary>
    public static void ShowSelectedPetDetail(NormalTransformSTR normalTransformSTR, SelectPetInterface sourcePanel)
    {
        if (sourcePanel.selectedPet != null)
        {
            normalTransformSTR.ShowActiveNormalObject();
            normalTransformSTR.Refresh(sourcePanel.selectedPet);
        }
        else
        {
            normalTransformSTR.HideInActiveNormalObject();
        }
    }

    //显示 宠物
    //select ui
    public  static GameObject  ShowPet(PetBaseInfoDto petBaseInfoDto,GameObject prefabs, GameObject parent)
    {
        GameObject go = prefabs;
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(go);
        GameObject go1 = (GameObject)GameObject.Instantiate(go);
        // The clone is placed at the parent's origin with unit scale, whatever transform the
        // prefab carried.
        go1.transform.parent = parent.transform;
        go1.transform.localScale = Vector3.one;
        go1.transform.localPosition = Vector3.zero;
        SelectPetButton selectPetButton = (SelectPetButton)go1.GetComponent("SelectPetButton");
        // Removes the SelectPetButton component so the clone does not carry the selection button's
        // behaviour.
        GameObject.Destroy(selectPetButton);
        ShowPetDetail(petBaseInfoDto, go1);
        PetUIComman.SetStar(go1.transform.FindChild("star"), petBaseInfoDto.starLv);
        go1.transform.FindChild("NameText").GetComponent<UILabel>().text = petBaseInfoDto.name;
        go1.transform.FindChild("NumText").GetComponent<UILabel>().text = petBaseInfoDto.lv.ToString();
        return go1;
    }

    public static void ShowPetDetail(PetBaseInfoDto petData, GameObject parent)
    {
		AppUtility.Singleton<debug>.GetInstance().CheckNotNull(petData);
		// If imageId has no resource entry, an error is logged and no model is added.
		if(!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
		{
			AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:" + petData.imageId);
			return;
		}
		// The 'as' cast gives null when the entry is not a ResourceMoudleData.
		ResourceMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[petData.imageId] as ResourceMoudleData;
        GameObject obj = gameGlobal.g_rescoureMgr.GetGameObjectResource(data.path);
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull (obj);

        // Only the CREATURE child of the loaded resource is cloned, not the whole resource.
        GameObject target = obj.transform.FindChild(gameGlobal.CREATURE).gameObject;
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(target);

        GameObject creatrue = (GameObject)GameObject.Instantiate(target);
        Vector3 oldscale;
        oldscale = new Vector3();
        // Assigning a parent keeps the world scale and rewrites localScale, so the scale read
        // beforehand is reapplied, here halved; for example, (2,2,2) becomes (1,1,1).
        oldscale = creatrue.transform.localScale;
        creatrue.transform.parent = parent.transform;
		creatrue.transform.localScale = oldscale*0.5f;
		// A z of -1 puts the model in front of its parent slot.
		creatrue.transform.localPosition = new Vector3(0, 0, -1);
		// The creature clone must have a collider; disabling it keeps the model from taking
		// raycast hits.
		creatrue.collider.enabled = false;
        UITable star = (UITable)parent.transform.FindChild("star").GetComponent("UITable");
        for (int i = 0; i < 6; i++)
        {
            if (i < petData.starLv)
            {
            }
        }
    }
    /// <summary>
    /// 在unit上显示宠物信息
    /// </summary>
    public static void ShowSelectedPetDetail(NormalTransformSTR normalTransformSTR,bool isselect)
    {
        // Uses the pet info panel's SelectPanelindex pet instead of a SelectPetInterface panel.
        PetBaseInfoDto SelectPanelPet = gameGlobal.g_petUI.petInfoUI.SelectPanelindex;
        if (SelectPanelPet != null)
        {
            normalTransformSTR.ShowActiveNormalObject();
            normalTransformSTR.Refresh(SelectPanelPet);
        }
        else
        {
            normalTransformSTR.HideInActiveNormalObject();
        }
    }

    //用于创建选择宠物界面
    public  static  void SelectPetFuc( bool  isSelectOne,UIBass last)
    {
        // The mode and the panel to return to are stored before show() so the select panel can
        // read them.
        gameGlobal.g_petUI.selectPetUI.isSelectOne = isSelectOne;
        gameGlobal.g_petUI.selectPetUI.scrPanel = last;//上一个界面
        // The whole pet UI root is activated only when the select panel's parent is inactive.
        if (!gameGlobal.g_petUI.selectPetUI.transform.parent.gameObject.activeSelf)
        {
            gameGlobal.g_petUI.gameObject.SetActive(true);
        }
        gameGlobal.g_petUI.selectPetUI.show();
    }

    //显示选择宠物的头像
    public static void ShowSelectPet(Transform parent,PetBaseInfoDto petBaseInfoDto)
    {
        // Clearing first leaves at most one head model in the slot; a null pet just leaves it
        // empty.
        Clear(parent);
        if (petBaseInfoDto != null)
        {
            PetBaseInfoDto petData = petBaseInfoDto;
            AppUtility.Singleton<debug>.GetInstance().CheckNotNull(petData);

			if (!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
			{
				AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:" + petData.imageId);
				return;
			}
			ResourceMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[petData.imageId] as ResourceMoudleData;
			
			GameObject obj = gameGlobal.g_rescoureMgr.GetGameObjectResource(data.path);
			AppUtility.Singleton<debug>.GetInstance().CheckNotNull (obj);
			GameObject target = obj.transform.FindChild(gameGlobal.CREATURE).gameObject;
			AppUtility.Singleton<debug>.GetInstance().CheckNotNull(target);

            GameObject creatrue = (GameObject)GameObject.Instantiate(target);
            Vector3 oldscale;
            oldscale = new Vector3();
            oldscale = creatrue.transform.localScale;
            creatrue.transform.parent = parent;
            // Unlike ShowPetDetail, the original scale is kept unchanged, and the model sits at z
            // -0.6.
            creatrue.transform.localScale = oldscale;
            creatrue.transform.localPosition = new Vector3(0, 0, -0.6f);
            creatrue.collider.enabled = false;
        }
    }

    /// <summary>
    /// 查找this.petList.petDto 中 的petId
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static PetDto FindPetDto(string id)
    {
        // A linear search of the data center's pet list returns the first pet whose id matches, or
        // null if none does.
        List<PetDto> myfight = AppUtility.Singleton< GameDataCenter>.GetInstance().petList;
        int n = myfight.Count;
        for (int i = 0; i < n; i++)
        {
            if (myfight[i].id == id)
            {
                return myfight[i];
            }
        }
        return null;
    }

    /// <summary>
    /// load pet message
    /// </summary>
    public static  void  LoadPetMessage()
    {
        // Sends the show-pets request without expecting a reply, then sets the global
        // show-all-pets flag.
        main.SendNoReturnNetMessage(BuildingMessageRegister.PET_SHOW_BUILD_PET, null);
        gameGlobal.isShowAllPet = true;
    }
}
