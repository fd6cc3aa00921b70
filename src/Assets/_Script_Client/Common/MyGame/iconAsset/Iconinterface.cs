/*
 * Loads eight UI bundles once and keeps their results: four icon atlases and four prefab
 * templates. Callers then turn an icon type and table id into a ready template object, plus the
 * atlas and sprite name used. Each lookup reads a row from the game's CSV tables and resolves it
 * to a resource row whose headName is the sprite name. It then writes that atlas and sprite into
 * the template's child UISprite and returns the template itself. Every getter dereferences fields
 * that only the load callbacks fill, so Init's loads must have delivered before any GetData call.
 */
using UnityEngine;
using GameLogical;
using GameEvent;
using MGResouce;
using common;
using GameMessgeHandle;

public class IconInterface : AppUtility.BassStruct
{
    /// <summary>
    /// Shared templates, assigned by the load callbacks below. Getters modify and return these same
    /// instances rather than copies, so a later call overwrites the icon shown by an earlier
    /// result.
    /// </summary>
    public GameObject CommonObjectItem;
    public GameObject CommonPetItem;
    public GameObject CommonSkillItem;
    public GameObject HeadIconPre;
    private GameObject petIconAtlas;
    private GameObject itemIconAtlas;
    private GameObject skillIconAtlas;
    private GameObject monsterIconAtlas;
    public GameObject roundIconAtlas;
    public WWW www;
	//--------------------------
    //----接口类--->
	//--------------------------		
	public  void Init(){

        // Each request uses the same string for packName and name, and names the callback that
        // stores the loaded object. Adding a new atlas or template means another request here, a
        // callback, a field, and a matching line in Realse.
        LoadUIData data = new LoadUIData();
        data.packName = "MonsterIcon";
        data.name = "MonsterIcon";
        data.LoadUICallBack = LoadMonsterIconCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "ItemIcon";
        data.name = "ItemIcon";
        data.LoadUICallBack = LoadItemIconCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "SkillIcon";
        data.name = "SkillIcon";
        data.LoadUICallBack = LoadSkillIconCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "headicon";
        data.name = "headicon";
        data.LoadUICallBack = LoadHeadIconCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "CommonSkillItem";
        data.name = "CommonSkillItem";
        data.LoadUICallBack = LoadCommonSkillItemCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "CommonObjectItem";
        data.name = "CommonObjectItem";
        data.LoadUICallBack = LoadCommonObjectItemCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "CommonPetItem";
        data.name = "CommonPetItem";
        data.LoadUICallBack = LoadCommonPetItemCallBack;
        BundleMgr.Instance.LoadStatic(data);

        data = new LoadUIData();
        data.packName = "HeadIconPre";
        data.name = "HeadIconPre";
        data.LoadUICallBack = LoadHeadIconPreCallBack;
        BundleMgr.Instance.LoadStatic(data);
     
	}
    /// <summary>
    /// Every callback stores data.ob through an as-cast, so an object that is not a GameObject
    /// leaves the field null rather than throwing.
    /// </summary>
    public void LoadMonsterIconCallBack(LoadUIData data)
    {
        monsterIconAtlas = data.ob as GameObject;
        www = data.www;
    }
    public void LoadItemIconCallBack(LoadUIData data)
    {
        itemIconAtlas = data.ob as GameObject;
    }
    public void LoadSkillIconCallBack(LoadUIData data)
    {
        skillIconAtlas = data.ob as GameObject;
    }
    public void LoadHeadIconCallBack(LoadUIData data)
    {
        roundIconAtlas = data.ob as GameObject;
    }
    public void LoadCommonSkillItemCallBack(LoadUIData data)
    {
        CommonSkillItem = data.ob as GameObject;
    }
    public void LoadCommonObjectItemCallBack(LoadUIData data)
    {
        CommonObjectItem = data.ob as GameObject;
    }
    public void LoadCommonPetItemCallBack(LoadUIData data)
    {
        CommonPetItem = data.ob as GameObject;
    }
    public void LoadHeadIconPreCallBack(LoadUIData data)
    {
        HeadIconPre = data.ob as GameObject;
    }

    public void Realse()
    {
        CommonObjectItem = null;
        CommonPetItem = null;
        CommonSkillItem = null;
        HeadIconPre = null;
        petIconAtlas = null;
        itemIconAtlas = null; 
        skillIconAtlas = null; 
        monsterIconAtlas = null;
        roundIconAtlas = null;
    }
	//--------------------------
    //----不区分item的函数--->
	//--------------------------	
    /// <summary>
    /// <param name="id">标志我们需要的数据的序列号</param>
    /// 其他数据都没有的情况下使用
    /// </summary>
    /// <returns></returns>
    public GameObject GetData(IconType type, int id, out UIAtlas atlas, out string sprite)
    {
        // The switch fills these locals, and they are copied to the out parameters at the end. A
        // type with no case, such as SquareHead or a value outside the enum, therefore returns
        // null with a null atlas and an empty sprite name.
        GameObject result = null;
        UIAtlas outatlas = null;
        string outsprite = string.Empty;

        switch (type)
        {
            case IconType.Item:
                result = GetItemData(id, out outatlas, out outsprite);
                break;
            case IconType.Monster:
                result = GetMonsterData(id, out outatlas, out outsprite);
                break;
            case IconType.Skill:
                result = GetSkillData(id, out outatlas, out outsprite);
                break;
            case IconType.Pet:
                result = GetPetData(id, out outatlas, out outsprite);
                break;
            // No lookup exists for square heads, so this type always yields a null result.
            case IconType.SquareHead:
                break;
            case IconType.RoundHead:           
                result = GetHeadIconRoundData(id, out outatlas, out outsprite);
                break;
        }
        atlas = outatlas;
        sprite = outsprite;
        return result;
    }

    /// <summary>
    /// <param name="id">标志我们需要的数据的序列号</param>
    /// 其他数据都没有的情况下使用
    /// </summary>
    /// <returns></returns>
    public GameObject GetData(IconType type, int id)
    {
        // Same dispatch as the overload above, but the atlas and sprite name are discarded and
        // only the prepared template is returned.
        GameObject result = null;
        UIAtlas outatlas = null;
        string outsprite = string.Empty;

        switch (type)
        {
            case IconType.Item:
                result = GetItemData(id, out outatlas, out outsprite);
                break;
            case IconType.Monster:
                result = GetMonsterData(id, out outatlas, out outsprite);
                break;
            case IconType.Skill:
                result = GetSkillData(id, out outatlas, out outsprite);
                break;
            case IconType.Pet:
                result = GetPetData(id, out outatlas, out outsprite);
                break;
            case IconType.RoundHead:
                result = GetHeadIconRoundData(id, out outatlas, out outsprite);
               
                break;
            case IconType.SquareHead:
                break;
        }
        return result;
    }
//--------------------------
//-----怪物------------------------
//--------------------------
    GameObject GetMonsterData(int id, out UIAtlas atlasName, out string spriteName)
    {
        // Monster and pet rows point to the resource table through resourceID. The resource row is
        // read straight from resouceCsvData.dataDic rather than through GetData. This path has no
        // null check on the monster row.
        MonsterMoudleData monsterMoudleData = (fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_MONSTER)) as MonsterMoudleData;
        ResourceMoudleData resMoudleData = (fileMgr.GetInstance().resouceCsvData.dataDic[monsterMoudleData.resourceID]) as ResourceMoudleData;
        spriteName = resMoudleData.headName;
        atlasName = monsterIconAtlas.GetComponent<UIAtlas>();
        // The template's child at "Mid/petIcon" must carry a UISprite. Setting the atlas before
        // the sprite name means the name is resolved against the new atlas.
        CommonPetItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlasName;
        CommonPetItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = spriteName;
        

        // Monsters and pets share CommonPetItem, so a monster lookup and a pet lookup return the
        // same object showing whichever icon was set last.
        return CommonPetItem;
    }
//--------------------------
//-----宠物------------------------
//--------------------------
    GameObject GetPetData( int id , out UIAtlas atlasName , out string spriteName )
    {
        // The only getter that guards a missing row. A null pet logs an error and returns null
        // with a null atlas and an empty sprite.
        PetMoudleData petMoudleData = (fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_PET)) as PetMoudleData;
        if( petMoudleData == null )
        {
            Debug.LogError("the pet is null");
            atlasName = null;
            spriteName = string.Empty;
            return null;
        }
        ResourceMoudleData resMoudleData = (fileMgr.GetInstance().resouceCsvData.dataDic[petMoudleData.resourceID]) as ResourceMoudleData;
        spriteName = resMoudleData.headName;
        // Pet icons are taken from the monster icon atlas; petIconAtlas is not read here.
        atlasName = monsterIconAtlas.GetComponent<UIAtlas>();

        CommonPetItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlasName;
        CommonPetItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = spriteName;
       
        
        return CommonPetItem;
    }
//--------------------------
//------道具-----------------------
//--------------------------
    GameObject GetItemData(int id, out UIAtlas atlasName, out string spriteName)
    {
        ItemMoudleData itemMoudleData = (fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_ITEM)) as ItemMoudleData;
        // Items and skills resolve their resource row through GetData with CSV_TYPE_RESOUCE, using
        // the row's imageID rather than a resourceID.
        ResourceMoudleData resMoudleData = (fileMgr.GetInstance().GetData(itemMoudleData.imageID, CsvType.CSV_TYPE_RESOUCE)) as ResourceMoudleData;
        spriteName = resMoudleData.headName;
        atlasName = itemIconAtlas.GetComponent<UIAtlas>();
        // The item template expects its icon UISprite on a direct child named "Sprite".
        CommonObjectItem.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlasName;
        CommonObjectItem.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = spriteName;
       
        return CommonObjectItem;
    }
//--------------------------
//-----宠物技能------------------------
//--------------------------
    GameObject GetSkillData(int id, out UIAtlas atlasName, out string spriteName)
    {
        // Unlike the other getters, this uses a direct cast. A row of another type throws
        // InvalidCastException here instead of turning into null.
        SkillMoudleData skillMoudleData = (SkillMoudleData)(fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_SKILL));
        ResourceMoudleData resMoudleData = (fileMgr.GetInstance().GetData(skillMoudleData.imageID, CsvType.CSV_TYPE_RESOUCE)) as ResourceMoudleData;
        spriteName = resMoudleData.headName;
        atlasName = skillIconAtlas.GetComponent<UIAtlas>();
       
        // The skill template's icon lives on a direct child named "Icon".
        CommonSkillItem.transform.FindChild("Icon").GetComponent<UISprite>().atlas = atlasName;
        CommonSkillItem.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = spriteName;
        return CommonSkillItem;
    }

    GameObject GetHeadIconRoundData(int id, out UIAtlas atlasName, out string spriteName)
    {
        // For round heads the id is used directly as the resource table key. There is no
        // intermediate table for these ids.
        ResourceMoudleData resMoudleData = (fileMgr.GetInstance().resouceCsvData.dataDic[id]) as ResourceMoudleData;
        spriteName = resMoudleData.headName;
        atlasName = roundIconAtlas.GetComponent<UIAtlas>();
        // HeadIconPre is returned untouched. The caller must apply the returned atlas and sprite
        // name itself, since no child sprite is updated here.
        return HeadIconPre;
    }
}
