/*
 * Drives one pet slot in a pet UI panel and a click handler that asks the server to show a pet.
 * Update and AddPetDataResource look up the pet's image row in the resource CSV and hand a
 * LoadCreatureData to BundleMgr, with LoadPetCalkBack as the callback. That callback clears the
 * slot's "pet" child, places the loaded model there as "createSceneOb" and loops "stand".
 * PlayPetAttack finds the model by that path, so it does nothing until a load has finished. An
 * empty slot instead shows a level-requirement label chosen from the number at the end of the
 * slot's name.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using MGResouce;
using GameMessgeHandle;
using common;
using GameLogical.GameEnitity;

#region UI宠物进化界面
public class PetItem
{
    /// <summary>
    /// Slot root, whose name must be "PetItem" followed by a number; SetNull and LoadPetCalkBack
    /// both read that name.
    /// </summary>
    private GameObject m_go;
    private UISprite m_back;
    private UILabel m_Lv;
    /// <summary>
    /// Id of the pet last assigned, set before the asynchronous model load starts.
    /// </summary>
    public string m_id; 
    public PetItem(Transform parent)
    {
        m_go = parent.gameObject;
    }
    /// <summary>
    /// A null pet clears the slot and shows its level requirement.
    /// </summary>
    public void Update(PetBaseInfoDto petBaseInfoDto)
    {
        if (petBaseInfoDto != null)
        {

            this.m_id = petBaseInfoDto.id;
            CheckDataResource(m_go, petBaseInfoDto);
        }
        else
        {
            SetNull(false);

        }
    }
    public void SetNull(bool isActive)
    {

        if (!isActive)
        {
            // Destroy only takes effect at the end of the frame, so childCount stays steady during
            // the loop; DetachChildren then empties the transform at once for the code that
            // follows.
            if (m_go.transform.FindChild("pet").childCount > 0)
            {
                for (int i = 0; i < m_go.transform.FindChild("pet").childCount; i++)
                {
                    GameObject.Destroy(m_go.transform.FindChild("pet").GetChild(i).gameObject);

                }
                m_go.transform.FindChild("pet").DetachChildren();
            }
            // For "PetItem5", n is 5 and n - 3 is 2, so MINLEVEL row 30 is used; slot numbers
            // outside 4 to 6 leave the label unchanged.
            int n = int.Parse(m_go.name.Replace("PetItem", string.Empty));
            switch (n - 3)
            {
                case 1:
                    MinLevelMoudleData min = AppUtility.Singleton<fileMgr>.GetInstance().GetData(20, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                    // Label reads "Lv", the row's level, then localized string 164.
                    m_go.transform.FindChild("Label").GetComponent<UILabel>().text = "Lv" + min.level.ToString() + gameGlobal.GetStr(164);
                    break;
                case 2:
                    MinLevelMoudleData min2 = AppUtility.Singleton<fileMgr>.GetInstance().GetData(30, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                    m_go.transform.FindChild("Label").GetComponent<UILabel>().text = "Lv" + min2.level.ToString() + gameGlobal.GetStr(164);
                    break;
                case 3:
                    MinLevelMoudleData min3 = AppUtility.Singleton<fileMgr>.GetInstance().GetData(31, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
                    m_go.transform.FindChild("Label").GetComponent<UILabel>().text = "Lv" + min3.level.ToString() + gameGlobal.GetStr(164);
                    break;
            }
        }
    }

    /// <summary>
    /// Keeps the prefab's own scale, since multiplying by 1 leaves it unchanged, and sets z to -0.5
    /// inside the parent.
    /// </summary>
    public void SetPetIcon(PetBaseInfoDto data, GameObject parent)
    {
        GameObject pet = gameGlobal.g_IconData.GetData(IconType.Pet, data.petBaseId);
        GameObject ui = GameObject.Instantiate(pet) as GameObject;
        Vector3 v;
        v = new Vector3();
        v = ui.transform.localScale;
        ui.transform.parent = parent.transform;
        ui.transform.localScale = v * 1;
        ui.transform.localPosition = new Vector3(0, 0, -0.5f);
        ui.SetActive(true);

    }
    /// <summary>
    /// Runs when BundleMgr finishes loading; it clears the slot again because the load is
    /// asynchronous.
    /// </summary>
    public void LoadPetCalkBack(UnityEngine.Object obj, LoadCreatureData data)
    {

        if (m_go.transform.FindChild("pet").childCount > 0)
        {
            for (int i = 0; i < m_go.transform.FindChild("pet").childCount; i++)
            {
                GameObject.Destroy(m_go.transform.FindChild("pet").GetChild(i).gameObject);
            }
            m_go.transform.FindChild("pet").DetachChildren();
        }
        GameObject go = obj as GameObject;
        GameObject ui = GameObject.Instantiate(go) as GameObject;
        ui.transform.parent = m_go.transform.FindChild("pet");
        ui.transform.localPosition = new Vector3(0, -15, -1.1f);
        // PlayPetAttack relies on this name to find the creature.
        ui.name = "createSceneOb";
        // Character 7 is the first digit after "PetItem"; digit character codes share the digit's
        // parity, so "PetItem4" ('4' = 52) gets sortOrder 1.
        if (m_go.name[7] % 2 == 0)
        {
            ui.transform.FindChild("root/creature").GetComponent<Bass2D.Amin_2D_Ex>().sortOrder = 1;
        }
        ui.transform.FindChild(gameGlobal.CREATURE_SHADOW).gameObject.SetActive(false);
        ui.transform.FindChild("root/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        ui.transform.FindChild("root/creature").GetComponent<Animation>().Play("stand");
        // Swaps the creature's animation event handler for the formation version.
        GameObject.Destroy(ui.transform.FindChild("root/creature").GetComponent<GameLogical.GameEnitity.AnimationEventFun>());
        ui.transform.FindChild("root/creature").gameObject.AddComponent<GameLogical.GameEnitity.FormationAnimationEventFun>();
    }
    #region 加载PET资源
    /// <summary>
    /// Starts the model load for Update.
    /// </summary>
    private void CheckDataResource(GameObject sceneOb, PetBaseInfoDto petData)
    {

        ResourceMoudleData resource = AppUtility.Singleton<fileMgr>.GetInstance().GetData(petData.imageId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;

        LoadCreatureData loadCreatureData = new LoadCreatureData();
        loadCreatureData.name = resource.path;
        loadCreatureData.packName = resource.packagePath;
        loadCreatureData.fun = LoadPetCalkBack;

        BundleMgr.Instance.LoadCharcter(loadCreatureData);
    }

    /// <summary>
    /// Clears the slot at once, plays a one-shot select effect, then loads the new model; an
    /// unknown imageId is logged and returns with the slot left empty.
    /// </summary>
    public void AddPetDataResource(PetBaseInfoDto petData)
    {
        this.m_id = petData.id;
        if (m_go.transform.FindChild("pet").childCount > 0)
        {
            for (int i = 0; i < m_go.transform.FindChild("pet").childCount; i++)
            {
                GameObject.Destroy(m_go.transform.FindChild("pet").GetChild(i).gameObject);
            }
            m_go.transform.FindChild("pet").DetachChildren();
        }
        // Parented to the slot root rather than "pet", so the clearing above does not remove it,
        // and each call adds another "selectEffect".
        GameObject effect = GameObject.Instantiate(gameGlobal.g_FormationUI.m_effect) as GameObject;
        effect.transform.parent = m_go.transform;
        effect.name = "selectEffect";
        effect.transform.FindChild("creature").GetComponent<Bass2D.Amin_2D_Ex>().mSortOrder = 2;
        effect.transform.localPosition = new Vector3(0, 72, -1.5f);
        effect.transform.FindChild("creature").GetComponent<Animation>().wrapMode = WrapMode.Once;
        effect.transform.FindChild("creature").GetComponent<Animation>().Play("select");
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(petData);
        if (!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
        {
            AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:" + petData.imageId);
            return;
        }
        ResourceMoudleData resource = AppUtility.Singleton<fileMgr>.GetInstance().GetData(petData.imageId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;

        LoadCreatureData loadCreatureData = new LoadCreatureData();
        loadCreatureData.name = resource.path;
        loadCreatureData.packName = resource.packagePath;
        loadCreatureData.fun = LoadPetCalkBack;

        BundleMgr.Instance.LoadCharcter(loadCreatureData);
    }

    #endregion
    /// <summary>
    /// Resets alpha to 0 first so the fade always starts from transparent.
    /// </summary>
    public void ShowSelectEffect()
    {
        m_go.transform.FindChild("Background").gameObject.SetActive(true);
        m_go.transform.FindChild("Background").GetComponent<UISprite>().alpha = 0;
        m_go.transform.FindChild("Background").GetComponent<TweenAlpha>().PlayForward();
    }
    public void ShowNoSelect()
    {
        m_go.transform.FindChild("Background").gameObject.SetActive(false);
        m_go.transform.FindChild("Background").GetComponent<UISprite>().alpha = 0;
        // Resetting the tween value keeps the next ShowSelectEffect from starting mid-fade.
        m_go.transform.FindChild("Background").GetComponent<TweenAlpha>().value = 0;
    }
    public void HideLock()
    {
        m_go.transform.FindChild("lock").gameObject.SetActive(false);
        m_go.transform.FindChild("Label").gameObject.SetActive(false);
    }
    public void PlayPetAttack()
    {
        // Null until LoadPetCalkBack has placed a model.
        Transform objTrans=m_go.transform.FindChild("pet/createSceneOb/root/creature");
        if (objTrans != null)
        {
            // WrapMode.Once plays the attack a single time instead of looping it like "stand".
            m_go.transform.FindChild("pet/createSceneOb/root/creature").GetComponent<Animation>().wrapMode = WrapMode.Once;
            m_go.transform.FindChild("pet/createSceneOb/root/creature").GetComponent<Animation>().Play("attack");
        }
        
    }

  



}
#endregion
/// <summary>
/// NGUI calls OnClick on the clicked object.
/// </summary>
public class checkPet:MonoBehaviour
{
    public string petId;
    void OnClick()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["petId"] = petId;
        // The message is sent before the selection check, so it goes out even when the tip is
        // shown.
        main.SendNetMessage(BuildingMessageRegister.PET_SHOW_PET,dict );
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet == null)
        {
            gameGlobal.g_tipOneButtom.Show("please select pet");
            return;
        }

       
    }

    

}
