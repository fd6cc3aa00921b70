/*
 * Shows a popup with one recruited pet's details. Init must run first: it caches the labels and
 * sprites and wires the EnSure button. Show(type, index) reads recruitPetList[index], fills the
 * texts and quality sprites, starts async loads of the pet model and of each form, builds one
 * skill row per skill and lays out the buttons by type. Hide destroys everything gathered in
 * m_petList. The Agian button sends one refresh request per Show and disables the recruit screen's
 * buttons, and the next Show enables them again.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;
using GameLogical;
using MGResouce;
using common;
using GameLogical.GameEnitity;
using Bass2D;
using GameLogical.Guide;
using MuscClip;
using GameLogical.Building;

/// <summary>
/// Panel component; its fields are filled by Init and rewritten by each Show.
/// </summary>
public class RecruitShowPetInfo : MonoBehaviour
{
    //传过来的类型
    private int type;
    //名称
    private UILabel m_Name;
    //战斗力
    private UILabel m_fight;
    //描述
    private UILabel m_decribe;
    //成长
    private UILabel m_grow;
    /// <summary>
    /// Filled by Show from the profession, the attackLockCount and the addHpSeconds of the pet
    /// table row.
    /// </summary>
    private UILabel m_type;
    private UILabel m_yin;
    private UILabel m_addHp;
    //外框
    private UISprite m_kuang;
    //品质
    private UISprite m_pin;
    //背景
    private UISprite m_back;
    //职业
    private UISprite m_zhiye;
    //粉色
    private UISprite m_pink;
    //创建的宠物列表
    private List<GameObject> m_petList;
    //技能图标
    private GameObject m_skillPrefab;
	/// <summary>
	/// Frame counter reset by Show; Update clears m_IsShow once it passes 100, i.e. on the 101st
	/// frame.
	/// </summary>
	private int m_curTime;
	private bool m_IsShow;
    //防止点击多次
	private bool m_isAngin;
    //加载表
    private Dictionary<string, string> m_parentName;

    /// <summary>
    /// Must run once before Show, which dereferences these widgets; calling it twice would
    /// subscribe ButtonCliCk to EnSure twice.
    /// </summary>
    public void Init() { 
        m_parentName = new Dictionary<string, string>();
		m_IsShow = true;
        m_Name = transform.FindChild("PetBaseInfo/petName").GetComponent<UILabel>();
        m_fight = transform.FindChild("PetBaseInfo/fight").GetComponent<UILabel>();
        m_decribe = transform.FindChild("Describe/Label").GetComponent<UILabel>();
        m_grow = transform.FindChild("PetBaseInfo/grow").GetComponent<UILabel>();
        m_type = transform.FindChild("PetBaseInfo/type").GetComponent<UILabel>();
        m_yin = transform.FindChild("PetBaseInfo/yin").GetComponent<UILabel>();
        m_addHp = transform.FindChild("PetBaseInfo/addHp").GetComponent<UILabel>();
        m_kuang = transform.FindChild("PetBaseInfo/kuang").GetComponent<UISprite>();
        m_pin = transform.FindChild("PetBaseInfo/pinzhi").GetComponent<UISprite>();
        m_zhiye = transform.FindChild("PetBaseInfo/zhiye").GetComponent<UISprite>();
        m_back = transform.FindChild("PetBaseInfo/back").GetComponent<UISprite>();
        m_pink = transform.FindChild("PetBaseInfo/pink").GetComponent<UISprite>();
        // Template cloned by ShowPetSkill for each skill row.
        m_skillPrefab = CommonFunction.InistItems(2);
        UIEventListener.Get(transform.FindChild("EnSure").gameObject).onClick += ButtonCliCk;

    }
	void Update()
	{
		if(m_IsShow)
		{
			m_curTime++;
			 if(m_curTime>100)
			{
				m_IsShow = false;
			}
		}
	}
    public void Show(int type,int index)
    {
		// Lets the grid also place inactive children when it repositions.
		transform.FindChild("Skill").GetComponent<UIGrid>().hideInactive =false;
		
        this.type = type;
        m_curTime = 0;
        m_IsShow = true;
		m_isAngin = true;
        // Enables again the three colliders that the Agian branch disables while a refresh is
        // pending.
        gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RecruitButton").GetComponent<BoxCollider>().enabled = true;
        gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RefreshButton").GetComponent<BoxCollider>().enabled = true;
        gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RecruitMoreButton").GetComponent<BoxCollider>().enabled = true;
        if (NewPlayerGuide.isGuide)
        {
            GuideCheckMessage message2 = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(message2);
        }

        // index must be in range of recruitPetList, or the indexer throws.
        PetBaseInfoDto temp = Singleton<GameDataCenter>.GetInstance().recruitPetList[index];
        m_Name.text = temp.name;
        m_fight.text = temp.fightPower.ToString();
        PetMoudleData petData = (PetMoudleData)fileMgr.GetInstance().GetData(temp.petBaseId, CsvType.CSV_TYPE_PET);
        m_yin.text = petData.attackLockCount.ToString();
        m_addHp.text = petData.addHpSeconds.ToString();
        // Professions 11 and 12 share string 165, and 13 and 14 share 166; any other value leaves
        // the previous text in m_type.
        if (petData.profession == 11) { m_type.text = gameGlobal.GetStr(165); }
        else if (petData.profession == 12) { m_type.text = gameGlobal.GetStr(165); }
        else if (petData.profession == 13) { m_type.text = gameGlobal.GetStr(166); }
        else if (petData.profession == 14) { m_type.text = gameGlobal.GetStr(166); }
        m_decribe.text = petData.describe;
        // A fresh list each Show; it collects the loaded pet model and the skill rows so Hide can
        // destroy them.
        m_petList = new List<GameObject>();
        CheckDataResource(transform.FindChild("PetBaseInfo/Pet").gameObject, temp);
        ShowstarLv(temp);
        ShowNextPet(temp);
        ShowPetSkill(temp);
        // Types 0 and 2 centre EnSure at (0, -278) and hide Agian; type 1 moves EnSure 85 to the
        // left and shows Agian.
        if (type == 0)
        {
            transform.FindChild("EnSure").localPosition = new Vector3(0, -204 - 74, 0);
            transform.FindChild("Agian").gameObject.SetActive(false);
        }
        else if (type == 1)
        {
            transform.FindChild("EnSure").localPosition = new Vector3(-85, -204 - 74, 0);
            transform.FindChild("Agian").gameObject.SetActive(true);
            // Each type-1 Show adds one more handler; when they stack, m_isAngin lets only the
            // first one act per click.
            UIEventListener.Get(transform.FindChild("Agian").gameObject).onClick += ButtonCliCk;

        }
        else if (type == 2)
        {
            transform.FindChild("EnSure").localPosition = new Vector3(0, -204 - 74, 0);
            transform.FindChild("Agian").gameObject.SetActive(false);
        }
        // During the guide the single centred button wins over the layout chosen by type.
        if (NewPlayerGuide.isGuide)
        {
            transform.FindChild("EnSure").localPosition = new Vector3(0, -204 - 74, 0);
            transform.FindChild("Agian").gameObject.SetActive(false);
        }

        // Restarts the open animation from its first frame.
        GetComponent<TweenScale>().ResetToBeginning();
        GetComponent<TweenScale>().Play(true);
        
    }
    public void Hide()
    {
        // Hide marks recruiting as done; the Agian branch sets this back to false right after.
        Singleton<GameDataCenter>.GetInstance().isRecruitPet = true;
        gameObject.SetActive(false);
        // Unparents the skill rows from the grid; they are destroyed through m_petList below.
        transform.FindChild("Skill").DetachChildren();
        for (int i = 0; i < m_petList.Count; i++)
        {
            Destroy(m_petList[i]);
        }
    }
      void OnClick()
      {
      }
    void ButtonCliCk(GameObject go)
    {
        // Buttons are told apart by their GameObject names.
        if (go.name.Equals("EnSure"))
        {
            Hide();
            // In mode 2 the five-pet recruit view continues its effect once this panel closes.
            if (type == 2)
            {
                gameGlobal.g_recruitPetUI.m_recruitFive.ShowPetEffect();
            }
            if (NewPlayerGuide.isGuide)
            {
                GuideCheckMessage message2 = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(message2);
            }
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
            gameGlobal.ClickEffect(go);
        }
        else if (go.name.Equals("Agian"))
        {
            if (m_isAngin)
            {
                m_isAngin = false;
                Hide();
                // Must come after Hide, which has just set the flag to true.
                Singleton<GameDataCenter>.GetInstance().isRecruitPet = false;
                RefreashPet message = new RefreashPet();
                // Requests a refresh of one pet, with request type 2.
                message.type = 2;
                message.count = 1;
                main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_REFRESH_PET, message.structToDic());
                // The recruit buttons stay off until the next Show turns them on.
                gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RecruitButton").GetComponent<BoxCollider>().enabled = false;
                gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RefreshButton").GetComponent<BoxCollider>().enabled = false;
                gameGlobal.g_recruitPetUI.transform.FindChild("LeftBottom/RecruitMoreButton").GetComponent<BoxCollider>().enabled = false;

                MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.GreenSound);
                gameGlobal.ClickEffect(go);
            }
        }
    }
    GameObject m_go;
    /// <summary>
    /// Parents the loaded model under m_go, which CheckDataResource sets before it starts the load,
    /// and puts it in m_petList so Hide destroys it.
    /// </summary>
    public void LoadPetCalkBack(Object obj, LoadCreatureData data)
    {
        GameObject item = obj as GameObject;
        GameObject temp = Instantiate(item) as GameObject;
        temp.transform.parent = m_go.transform;
        temp.transform.localPosition = new Vector3(0, -10, -1.1f);
        temp.transform.localScale = new Vector3(1, 1, 1);
        temp.name = "createSceneOb";
        // Draw order of the creature sprite inside the panel.
        temp.transform.FindChild("root/creature").GetComponent<Amin_2D_Ex>().sortOrder = 4;
        m_petList.Add(temp);
    }
    /// <summary>
    /// Looks up the resource row for the pet's imageId and starts the async character load;
    /// LoadPetCalkBack places the result.
    /// </summary>
    void CheckDataResource(GameObject sceneOb, PetBaseInfoDto petData)
    {
        m_go = sceneOb;
        ResourceMoudleData resData = (ResourceMoudleData)fileMgr.GetInstance().GetData(petData.imageId, CsvType.CSV_TYPE_RESOUCE);
        LoadCreatureData loadMapData = new LoadCreatureData();
        loadMapData.name = resData.path;
        loadMapData.packName = resData.packagePath;
        loadMapData.fun = LoadPetCalkBack;
        MGResouce.BundleMgr.Instance.LoadCharcter(loadMapData);
        debug.GetInstance().CheckNotNull(petData);
        if (!fileMgr.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
        {
            debug.GetInstance().Error("Can not find resouce:" + petData.imageId);
            return;
        }
    }
    /// <summary>
    /// Sprite names come from the numbers: quality 3 gives "quality003" and "quality1003", and camp
    /// 2 gives "UI_zhenying_002". A camp of 4 or above falls back to "UI_zhenying_001".
    /// </summary>
    void ShowstarLv(PetBaseInfoDto data)
    {
        m_pin.spriteName = "quality00" + data.quality.ToString();
        m_pink.spriteName = "quality100" + data.quality.ToString();
        if (data.camp < 4)
            m_zhiye.spriteName = "UI_zhenying_00" + data.camp.ToString();
        else
            m_zhiye.spriteName = "UI_zhenying_001";
        m_grow.text = data.growFactor.ToString();
        // Only qualities 1 to 5 choose a background; any other value keeps the sprite from the
        // previous Show.
        if (data.quality == 1)
            m_back.spriteName = "bai";
        else if (data.quality == 2)
            m_back.spriteName = "lv";
        else if (data.quality == 3)
            m_back.spriteName = "lan";
        else if (data.quality == 4)
            m_back.spriteName = "zi";
        else if (data.quality == 5)
            m_back.spriteName = "cheng";
        Transform prefab = transform.FindChild("PetBaseInfo/Star");
        // Shifts the star row right by 17 for each missing star: starLv 3 gives x = -347 + 17*2 =
        // -313. starLv must not exceed the number of star children.
        prefab.localPosition = new Vector3(-347 + 17 * (5 - data.starLv), -127, 0);
        for (int i = 0; i < prefab.transform.childCount; i++)
        {
            prefab.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < data.starLv; i++)
        {
            prefab.GetChild(i).gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// peti counts completed form loads and count holds the index of the last form; both are set by
    /// ShowNextPet.
    /// </summary>
    int peti;
    int count;
    /// <summary>
    /// Fires on the callback that arrives when peti equals count. With count 2 that is the third
    /// callback, which reactivates the panel and replays the tween.
    /// </summary>
    public void LoadNextPetCalkBack(Object obj, LoadCreatureData data)
    {
        if (peti == count)
        {
            gameObject.SetActive(true);
            GetComponent<TweenScale>().ResetToBeginning();
            GetComponent<TweenScale>().Play(true);
        }
        peti++;
    }
    void ShowNextPet(PetBaseInfoDto petData)
    {
		// Resets the slot map and the callback counter before new loads start.
		m_parentName.Clear();
 		peti = 0;
        debug.GetInstance().CheckNotNull(petData);
        if (!fileMgr.GetInstance().resouceCsvData.dataDic.ContainsKey(petData.imageId))
        {
            debug.GetInstance().Error("Can not find resouce:" + petData.imageId);
            return;
        }
        // All three form slots start hidden; only the slots used below are shown again.
        for (int i = 0; i < 3; i++)
        {
            transform.FindChild("show/" + i.ToString()).gameObject.SetActive(false);
        }
        // maxRefineryCount/5 + 1 forms: 12 gives 2 + 1 = 3 forms in show/0 to show/2. There are
        // only three slots, so the quotient must stay at 2 or below.
        for (int i = 0; i < (petData.maxRefineryCount / 5 + 1); i++)
        {
            count = (petData.maxRefineryCount / 5);
            transform.FindChild("show/" + i.ToString()).gameObject.SetActive(true);
            // Each form is assumed to sit at consecutive ids, petBaseId + i in the pet table and
            // imageId + i in the resource table.
            PetMoudleData temp = (PetMoudleData)fileMgr.GetInstance().GetData(petData.petBaseId + i, CsvType.CSV_TYPE_PET); ;
            // Centres the row: one form gives x 220, two give 120 and three give 0.
            transform.FindChild("show").localPosition = new Vector3(0, 0, 0);
            if (petData.maxRefineryCount / 5 == 0)
            {
                transform.FindChild("show").localPosition = new Vector3(220, 0, 0);

            }
            else if (petData.maxRefineryCount / 5 == 1)
            {
                transform.FindChild("show").localPosition = new Vector3(120, 0, 0);

            }
            // A missing pet row skips its load, so fewer callbacks arrive and the check peti ==
            // count may never pass.
            if (temp != null)
            {

                ResourceMoudleData resData = (ResourceMoudleData)fileMgr.GetInstance().GetData(petData.imageId + i, CsvType.CSV_TYPE_RESOUCE);
                LoadCreatureData loadMapData = new LoadCreatureData();
                loadMapData.name = resData.path;
                loadMapData.packName = resData.packagePath;
                loadMapData.fun = LoadNextPetCalkBack;

                MGResouce.BundleMgr.Instance.LoadCharcter(loadMapData);
                m_parentName.Add(loadMapData.packName, "show/" + i.ToString());
            }
        }
    }
    /// <summary>
    /// Adds one row per id in skillIdList under the Skill grid and adds it to m_petList.
    /// </summary>
    void ShowPetSkill(PetBaseInfoDto petData)
    {
        foreach (int id in petData.skillIdList)
        {
            GameObject temp = NGUITools.AddChild(transform.FindChild("Skill").gameObject, m_skillPrefab);
            temp.GetComponent<UIButtonScale>().enabled = false;
            //技能图标
            UIAtlas targetAtlas;
            string spriteName;
            SkillMoudleData skillData = (SkillMoudleData)fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_SKILL);
            temp.transform.FindChild("openLv").gameObject.SetActive(false);//等级
            temp.transform.FindChild("lock").gameObject.SetActive(false);//锁
            // The atlas comes from the skill icon data, while the sprite name comes from the
            // resource row of the skill's imageID.
            gameGlobal.g_IconData.GetData(IconType.Skill, skillData.id, out targetAtlas, out spriteName);
            ResourceMoudleData resData = (ResourceMoudleData)fileMgr.GetInstance().GetData(skillData.imageID, CsvType.CSV_TYPE_RESOUCE);
            temp.transform.FindChild("Icon").GetComponent<UISprite>().atlas = targetAtlas;
            temp.transform.FindChild("Icon").GetComponent<UISprite>().spriteName
                = resData.headName;
            //技能名
            UILabel lab2 = NGUITools.AddWidget<UILabel>(temp);
            lab2.name = "petName";
            lab2.pivot = UIWidget.Pivot.Left;
            // Name and description sit 70 units to the right of the icon; the description wraps in
            // a 276 x 60 box.
            lab2.transform.localPosition = new Vector3(70, 38, 0);
            lab2.fontSize = 20;
            lab2.color = new Color(0.1f, 0.71f, 0.79f);
            lab2.text = skillData.name;
            //描述
            UILabel lab3 = NGUITools.AddWidget<UILabel>(temp);
            lab3.name = "describe";
            lab3.pivot = UIWidget.Pivot.TopLeft;
            lab3.transform.localPosition = new Vector3(70, 15, 0);
            lab3.fontSize = 20;
            lab3.width = 276;
            lab3.height = 60;
            lab3.text = skillData.describe;
            m_petList.Add(temp);
        }
        // Lays out the new rows at once instead of waiting for the grid's own update.
        transform.FindChild("Skill").GetComponent<UIGrid>().repositionNow = true;
        transform.FindChild("Skill").GetComponent<UIGrid>().Reposition();
    }
}
