/*
 * Runs a ranking screen and a reward-result popup on NGUI. Rank asks BundleMgr for the row prefab,
 * builds itself on the first load callback, and fills the player's own row and the ranking list
 * from GameDataCenter. A tab click sets the RankTypeButton's current type and sends a COMMON_RANK
 * request for that type. RankItem builds one list row, RankTypeButton creates and highlights the
 * tabs, and RankDrag wraps the drag panel. CollectResult gathers ItemDto entries and, on
 * ShowResult, turns them into framed icons inside the ResultTips panel of gameGlobal.g_Search.
 */
using UnityEngine;
using System.Collections.Generic;
using GameMessgeHandle;
using MGResouce;
using common;
using MuscClip;
using GameLogical.GameEnitity;
using GameLogical;

/// <summary>
/// Setup runs in a fixed order: LoadObject, then the first LoadChildObj callback, which runs Init
/// and then show. Init needs the "RankItem" entry in m_objList, so it cannot run before that
/// callback.
/// </summary>
public class Rank : UIBass{

    /// <summary>
    /// Tab template found in the hierarchy. Init passes it to RankTypeButton, which keeps this
    /// object as the first tab and clones it for the rest.
    /// </summary>
    private GameObject m_TypeButtonPrefab;
    /// <summary>
    /// Row prefab taken from m_objList after the bundle load. Every RankItem instantiates a copy of
    /// it.
    /// </summary>
    private GameObject m_InfoPrefab;

    private RankTypeButton m_TypeButton;
    private RankDrag m_RankDrag;

    /// <summary>
    /// Rows currently on screen. ShowAllData destroys and rebuilds them on every refresh.
    /// </summary>
    private List<RankItem> ItemList = new List<RankItem>();

    /// <summary>
    /// Labels of the player's own row. Their meaning depends on the tab: m_playerLevel shows level,
    /// fight power or gold.
    /// </summary>
    private UILabel m_playerLevel;
    private UILabel m_playerRank;
    private UILabel m_playerName;
    private UILabel m_playerUnion;

    /// <summary>
    /// Only starts an asynchronous load of "RankItem" from the "Rangking" pack. The screen itself
    /// is built later, in LoadChildObj, when BundleMgr calls back.
    /// </summary>
    public override void LoadObject()
    {
        base.LoadObject();
        // An existing dictionary is kept, so entries added elsewhere survive.
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }

        LoadUIData data = new LoadUIData();
        data.packName = "Rangking";
        data.LoadUICallBack = LoadChildObj;
        data.name = "RankItem";
        BundleMgr.Instance.LoadUI(data);
    }


    /// <summary>
    /// Counts load callbacks so that only the first one triggers Init and show.
    /// </summary>
    private int LoadNum = 0;

    /// <summary>
    /// Callback given to BundleMgr. ob is cast to LoadUIData, and its loaded object is stored under
    /// its name. If a name is already present, Dictionary.Add throws.
    /// </summary>
    public void LoadChildObj(object ob)
    {
        LoadNum++;
        if (LoadNum == 1)
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
            Init();
            show();
        }
        else
        {
            m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        }

    }
    /// <summary>
    /// The lookups of LevelButton1 and LevelButton2 below only succeed because m_TypeButton.Init
    /// has already created and named those clones.
    /// </summary>
    public void Init()
    {
        m_RankDrag = new RankDrag(transform.FindChild("DragPanel").gameObject);
        m_TypeButton = new RankTypeButton();
        m_TypeButtonPrefab = transform.FindChild("TypeButton/LevelButton").gameObject;
        m_InfoPrefab = m_objList["RankItem"] as GameObject;

		// Must stay before the listener and SetPageClick lines that look up LevelButton1 and
		// LevelButton2, since this call creates them.
		m_TypeButton.Init(gameObject, m_TypeButtonPrefab);

        m_playerLevel = transform.FindChild("DragPanel/PlayerFrame/Level").GetComponent<UILabel>();
        m_playerRank = transform.FindChild("DragPanel/PlayerFrame/Rank").GetComponent<UILabel>();
        m_playerName = transform.FindChild("DragPanel/PlayerFrame/Name").GetComponent<UILabel>();
        m_playerUnion = transform.FindChild("DragPanel/PlayerFrame/union").GetComponent<UILabel>();

        UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;
        UIEventListener.Get(transform.FindChild("TypeButton/LevelButton").gameObject).onClick += TypeButtonClick;
        UIEventListener.Get(transform.FindChild("TypeButton/LevelButton1").gameObject).onClick += TypeButtonClick;
        UIEventListener.Get(transform.FindChild("TypeButton/LevelButton2").gameObject).onClick += TypeButtonClick;
        // Marks LevelButton as the active page at startup, matching the LEVEL type that
        // RankTypeButton.Init sets.
        CommonFunction.SetPageClick("LevelButton", transform.FindChild("TypeButton/LevelButton").gameObject,
            transform.FindChild("TypeButton/LevelButton1").gameObject,
            transform.FindChild("TypeButton/LevelButton2").gameObject);
    }
    /// <summary>
    /// Draws from whatever rank data GameDataCenter already holds. No request is sent here; only a
    /// tab click calls SendMessage.
    /// </summary>
    public override void show()
    {
        base.show();
        m_RankDrag.show();
        ShowPlayerData();
        ShowAllData();
        m_TypeButton.ShowButtonSelect();
    }

    /// <summary>
    /// Same redraw as show, without re-showing the drag panel or touching the tab highlight.
    /// </summary>
    public void UpdateUI()
    {
        ShowPlayerData();
        ShowAllData();
    }

    /// <summary>
    /// After this, m_TypeButton is null. ShowPlayerData, ShowAllData and SendMessage read
    /// m_TypeButton.m_curType, so they need a fresh Init before they are used again.
    /// </summary>
    public override void hide()
    {
        BundleMgr.Instance.UnloadBundle("Rangking", "RankItem");
        BundleMgr.Instance.UnloadBundle("Rangking", "Rangking");
        m_TypeButton = null;
        m_TypeButtonPrefab = null;
        m_InfoPrefab = null;
        m_RankDrag.hide();
        base.hide();
    }

    /// <summary>
    /// The return action runs only for ReturnButton. The back sound and click effect play for any
    /// object routed here.
    /// </summary>
    private void OnClick(GameObject go)
    {
        if (go.name.Equals("ReturnButton") == true)
        {
            gameGlobal.GameMainShow();
        }
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
    }

    /// <summary>
    /// Maps the clicked tab's name to a rank type; an unmatched name keeps the previous type. The
    /// list is not redrawn here; SendMessage only requests data for the chosen type.
    /// </summary>
    private void TypeButtonClick(GameObject go)
    {
        if (go.name.Equals("LevelButton") == true)
        {
            m_TypeButton.m_curType = GameLogical.GameEnitity.RankTpye.LEVEL;
        }
        else if (go.name.Equals("LevelButton1") == true)
        {
            m_TypeButton.m_curType = GameLogical.GameEnitity.RankTpye.PETFIGHT;
        }
        else if (go.name.Equals("LevelButton2") == true)
        {
            m_TypeButton.m_curType = GameLogical.GameEnitity.RankTpye.MONEY;
        }
        else if (go.name.Equals("LevelButton3") == true)
        {
            m_TypeButton.m_curType = GameLogical.GameEnitity.RankTpye.UNION;
        }
        else if (go.name.Equals("LevelButton4") == true)
        {
            m_TypeButton.m_curType = GameLogical.GameEnitity.RankTpye.ACHIEVE;
        }

        // Passes the clicked name, so the page state follows the click rather than the startup
        // default.
        CommonFunction.SetPageClick(go.name, transform.FindChild("TypeButton/LevelButton").gameObject,
            transform.FindChild("TypeButton/LevelButton1").gameObject,
            transform.FindChild("TypeButton/LevelButton2").gameObject);
        m_RankDrag.show();
        m_TypeButton.ShowButtonSelect();
        SendMessage();
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
    }

    /// <summary>
    /// Checked every frame; the decision to leave is delegated to gameGlobal.ExitToMainPage with
    /// this screen.
    /// </summary>
    public void Update()
    {
        gameGlobal.ExitToMainPage(this);
    }

    /// <summary>
    /// The request carries the player's id and the integer value of the current RankTpye, for
    /// example (int)RankTpye.LEVEL when the first tab is active.
    /// </summary>
    public void SendMessage()
    {
        Dictionary<string, object> param = new Dictionary<string, object>();
        param.Add("playerId", AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId);
        param.Add("type", (int)m_TypeButton.m_curType);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.COMMON_RANK, param);
    }

    /// <summary>
    /// Fills the player row per tab. If the tested value is -1 or lower, the rank label shows
    /// dictionary entry 200 and moves to x -255 instead of -275. Example for LEVEL: lv 12 shows
    /// level "12" and the numeric rank at -275; lv -1 shows level "-1" and the dictionary text at
    /// -255.
    /// </summary>
    public void ShowPlayerData()
    {
        // Defaults that the tab branches below may overwrite.
        m_playerRank.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.rank.ToString();
        m_playerName.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.name;
        // LEVEL tests lv, PETFIGHT tests rank and MONEY tests gold. UNION and ACHIEVE set nothing,
        // so the level label keeps its earlier text.
        if (m_TypeButton.m_curType == RankTpye.LEVEL)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.lv > -1)
            {
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.lv.ToString();
                m_playerRank.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.rank.ToString();
                m_playerRank.transform.localPosition = new Vector3(-275, -272, 0);
            }
            else
            {
                DictionaryData dataer = fileMgr.GetInstance().GetData(200, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.lv.ToString();
                m_playerRank.text = dataer.str;
                m_playerRank.transform.localPosition = new Vector3(-255, -272, 0);
            }
        }
        else if (m_TypeButton.m_curType == RankTpye.PETFIGHT)
        {
            // On the pet tab, the name label shows the pet name and the union label shows the
            // player's own name, mirroring RankItem's PETFIGHT layout.
            m_playerName.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.petName;
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.rank > -1)
            {
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.fightPower.ToString();
                m_playerRank.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.rank.ToString();
                m_playerUnion.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.name;
                m_playerRank.transform.localPosition = new Vector3(-275, -272, 0);
            }
            else
            {
                DictionaryData dataer = fileMgr.GetInstance().GetData(200, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                m_playerRank.text = dataer.str;
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.fightPower.ToString();
                m_playerUnion.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.name;
                m_playerRank.transform.localPosition = new Vector3(-255, -272, 0);
            }
        }
        else if (m_TypeButton.m_curType == RankTpye.UNION)
        {

        }
        else if (m_TypeButton.m_curType == RankTpye.MONEY)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.gold > -1)
            {
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.gold.ToString();
                m_playerRank.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.rank.ToString();
                m_playerRank.transform.localPosition = new Vector3(-275, -272, 0);
            }
            else
            {
                DictionaryData dataer = fileMgr.GetInstance().GetData(200, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                m_playerLevel.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.gold.ToString();
                m_playerRank.text = dataer.str;
                m_playerRank.transform.localPosition = new Vector3(-255, -272, 0);
            }
        }
        else if (m_TypeButton.m_curType == RankTpye.ACHIEVE)
        {

        }
        // On every tab except pet fight, the union label shows the society. If it is null, the
        // label falls back to dictionary entry 157. Pet fight is skipped because its branch
        // already filled this label.
        if (m_TypeButton.m_curType != RankTpye.PETFIGHT)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.society != null)
            {
                m_playerUnion.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerRank.society;
            }
            else
            {
                DictionaryData playerNone = fileMgr.GetInstance().GetData(157, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
                m_playerUnion.text = playerNone.str;
            }
        }
    }
    /// <summary>
    /// Rebuild order: destroy the old rows, detach leftovers, reposition the empty grid, create one
    /// RankItem per rankData entry in order, then reset the scroll view and lay out again.
    /// </summary>
    public void ShowAllData()
    {
        int count = AppUtility.Singleton<GameDataCenter>.GetInstance().rankData.Count;
        foreach (var v in ItemList)
        {
            v.ClearData();
        }
        ItemList.Clear();

        // Object.Destroy takes effect only at the end of the frame. Without this detach, the rows
        // just destroyed would still sit under the grid during Reposition.
        transform.FindChild("DragPanel/MainFrame/RankData").DetachChildren();

        transform.FindChild("DragPanel/MainFrame/RankData").GetComponent<UIGrid>().repositionNow = true;
        transform.FindChild("DragPanel/MainFrame/RankData").GetComponent<UIGrid>().Reposition();
        for (int i = 0; i < count; i++)
        {
            RankItem item = new RankItem(transform.FindChild("DragPanel/MainFrame/RankData").gameObject, m_InfoPrefab, AppUtility.Singleton<GameDataCenter>.GetInstance().rankData[i], 
			                             i, m_TypeButton.m_curType);
            ItemList.Add(item);
        }
        // Scrolls back to the start for the new content, then lays out once all the new rows
        // exist.
        transform.FindChild("DragPanel/MainFrame").GetComponent<UIScrollView>().ResetPosition();
        transform.FindChild("DragPanel/MainFrame/RankData").GetComponent<UIGrid>().Reposition();
    }
}

/// <summary>
/// One list row. It is fully built in the constructor, and ClearData destroys it.
/// </summary>
public class RankItem
{
    public UILabel m_level;
    public UISprite m_Slevel;
    public UILabel m_rank;
    public UILabel m_Name;
    public UILabel m_union;

    private GameObject go;

    /// <summary>
    /// Instantiates the prefab under parent and fills its labels from data according to curType.
    /// index is the row's position in rankData.
    /// </summary>
    public RankItem(GameObject parent, GameObject ob, RankDtoInfo data, int index, RankTpye curType)
    {
        go = NGUITools.AddChild(parent, ob);
        go.transform.localPosition = new Vector3(0, 0, -1);

        m_level = go.transform.FindChild("Level").GetComponent<UILabel>();
        m_Slevel = go.transform.FindChild("SLevel").GetComponent<UISprite>();
        m_rank = go.transform.FindChild("Rank").GetComponent<UILabel>();
        m_Name = go.transform.FindChild("Name").GetComponent<UILabel>();
        m_union = go.transform.FindChild("union").GetComponent<UILabel>();
        // Zero-pads the index to three digits: 7 becomes "007", 42 becomes "042", 150 stays "150".
        // String order of the names then matches row order up to 999.
        if (index < 10)
        {
            go.name = "00" + index.ToString();
        }
        else if (index < 100)
        {
            go.name = "0" + index.ToString();
        }
        else if (index > 99)
        {
            go.name = index.ToString();
        }
        // Default is the numeric rank label with the medal sprite hidden. Ranks 1 to 3 swap to the
        // medal sprite instead.
        m_Slevel.gameObject.SetActive(false);
        m_rank.gameObject.SetActive(true);
        if (data.rank == 1)
        {
            m_Slevel.gameObject.SetActive(true);
            m_rank.gameObject.SetActive(false);
            m_Slevel.spriteName = "UI_jingji_001";
        }
        else if (data.rank == 2)
        {
            m_Slevel.gameObject.SetActive(true);
            m_rank.gameObject.SetActive(false);
            m_Slevel.spriteName = "UI_jingji_002";
        }
        else if (data.rank == 3)
        {
            m_Slevel.gameObject.SetActive(true);
            m_rank.gameObject.SetActive(false);
            m_Slevel.spriteName = "UI_jingji_003";
        }
        else
        {
            m_rank.text = data.rank.ToString();
        }
        // Only LEVEL, PETFIGHT and MONEY fill the texts; other types keep the prefab's text. The
        // union label is written only for PETFIGHT.
        if (curType == RankTpye.LEVEL)
        {
            m_Name.text = data.name;
            m_level.text = data.lv.ToString();
        }
        else if (curType == RankTpye.PETFIGHT)
        {
            m_Name.text = data.petName;
            m_union.text = data.name;
            m_level.text = data.fightPower.ToString();
        }
        else if (curType == RankTpye.MONEY)
        {
            m_Name.text = data.name;
            m_level.text = data.gold.ToString();
        }
    }

    /// <summary>
    /// Drops the label references and destroys the row object. The destruction is deferred to the
    /// end of the frame.
    /// </summary>
    public void ClearData()
    {
        m_level = null;
        m_Slevel = null;
        m_rank = null;
        m_Name = null;
        m_union = null;
        Object.Destroy(go);
    }
}

/// <summary>
/// Thin wrapper that keeps the drag panel object and passes show and hide straight to UIParent.
/// </summary>
public class RankDrag : UIParent
{
    public GameObject parent;

    public RankDrag(GameObject parent)
        : base(parent)
    {
        this.parent = parent;
    }
    public override void show()
    {
        base.show();
    }
    public override void hide()
    {
        base.hide();
    }
}

/// <summary>
/// Builds the tab buttons and holds the selected type in m_curType, which Rank reads to build
/// requests and fill rows.
/// </summary>
public class RankTypeButton : MonoBehaviour
{
    public RankTpye m_curType;

    GameObject m_parent;

    List<GameObject> button = new List<GameObject>();
    /// <summary>
    /// Number of tabs created and looped over, so the button list holds entries 0 to 2.
    /// </summary>
    int m_typeCount = 3;

    /// <summary>
    /// Size applied to each tab's Background sprite.
    /// </summary>
    int m_buttonWidth = 90;
    int m_buttonHeight = 57;

    /// <summary>
    /// Tab i is placed at y = 166 - 92 * i, giving 166, 74 and -18 for the three tabs.
    /// </summary>
    int m_buttonY = 166;
    int m_buttonBottom = 92;


	/// <summary>
	/// The prefab itself becomes tab 0; tabs 1 and up are clones under the parent's TypeButton
	/// child, named "LevelButton" + i. Each label text comes from dictionary entry 201 + i. The
	/// type always resets to LEVEL here.
	/// </summary>
	public void Init(GameObject parent, GameObject prefab)
    {
        m_parent = parent;
        m_curType = RankTpye.LEVEL;
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(parent);
        AppUtility.Singleton<debug>.GetInstance().CheckNotNull(prefab);

        DictionaryData tipsData = null;
        for (int i = 0; i < m_typeCount; ++i)
        {
            tipsData = fileMgr.GetInstance().GetData(201 + i, CsvType.CSV_TYPE_DICTIONARY) as DictionaryData;
            AppUtility.Singleton<debug>.GetInstance().CheckNotNull(tipsData);
            if (i == 0)
            {
                // Tab 0 starts with the selected sprite, matching the LEVEL default.
                prefab.transform.FindChild("Label").GetComponent<UILabel>().text = tipsData.str;
                prefab.transform.FindChild("Background").GetComponent<UISprite>().width = m_buttonWidth;
                prefab.transform.FindChild("Background").GetComponent<UISprite>().height = m_buttonHeight;

                prefab.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
                prefab.transform.localPosition = new Vector3(-435, m_buttonY, 0);
                button.Add(prefab);
            }
            else
            {
                // The clone copies the prefab's current state, including the size set in iteration
                // 0. Its SharpSelect marker is hidden so that only tab 0 appears selected.
                GameObject go = NGUITools.AddChild(parent.transform.FindChild("TypeButton").gameObject, prefab);
                go.name = "LevelButton" + i;
                go.transform.FindChild("SharpSelect").gameObject.SetActive(false);
                go.transform.FindChild("Label").GetComponent<UILabel>().text = tipsData.str;
                prefab.transform.FindChild("Background").GetComponent<UISprite>().width = m_buttonWidth;
                prefab.transform.FindChild("Background").GetComponent<UISprite>().height = m_buttonHeight;

                go.transform.localPosition = new Vector3(-435, m_buttonY - m_buttonBottom * i, 0);
                button.Add(go);
            }
        }
    }

    /// <summary>
    /// First resets every tab to unselected: depth 1, sprite _001, marker off. Then it raises the
    /// tab for m_curType and sets the three header sprites under DragPanel/InfoTittle to match that
    /// type.
    /// </summary>
    public void ShowButtonSelect()
    {
        // display all select void
        for (int i = 0; i < m_typeCount; ++i)
        {
            button[i].transform.FindChild("SharpSelect").gameObject.SetActive(false);
            button[i].transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
            button[i].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
        }
        // display cur select
        if (m_curType == RankTpye.LEVEL)
        {
            button[0].transform.FindChild("SharpSelect").gameObject.SetActive(true);
            button[0].transform.FindChild("Background").GetComponent<UISprite>().depth = 4;
            button[0].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().spriteName = "UI_paihangbang_007";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().spriteName = "UI_paihangbang_008";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().spriteName = "UI_paihangbang_011";
        }
        else if (m_curType == RankTpye.PETFIGHT)
        {
            button[1].transform.FindChild("SharpSelect").gameObject.SetActive(true);
            button[1].transform.FindChild("Background").GetComponent<UISprite>().depth = 4;
            button[1].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().spriteName = "UI_paihangbang_009";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().spriteName = "UI_paihangbang_004";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().spriteName = "UI_paihangbang_010";
        }
        else if (m_curType == RankTpye.UNION)
        {
            button[3].transform.FindChild("SharpSelect").gameObject.SetActive(true);
            button[3].transform.FindChild("Background").GetComponent<UISprite>().depth = 4;
            button[3].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().spriteName = "UI_paihangbang_007";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().spriteName = "UI_paihangbang_008";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().spriteName = "UI_paihangbang_011";
        }
        else if (m_curType == RankTpye.MONEY)
        {
            button[2].transform.FindChild("SharpSelect").gameObject.SetActive(true);
            button[2].transform.FindChild("Background").GetComponent<UISprite>().depth = 4;
            button[2].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().spriteName = "UI_paihangbang_007";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().spriteName = "UI_paihangbang_008";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().spriteName = "UI_paihangbang_005";
        }
        else if (m_curType == RankTpye.ACHIEVE)
        {
            button[4].transform.FindChild("SharpSelect").gameObject.SetActive(true);
            button[4].transform.FindChild("Background").GetComponent<UISprite>().depth = 4;
            button[4].transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().spriteName = "UI_paihangbang_007";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().spriteName = "UI_paihangbang_008";
            m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().spriteName = "UI_paihangbang_005";
        }
        // Resizes each header sprite to the native size of the sprite it now shows.
        m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite2").GetComponent<UISprite>().MakePixelPerfect();
        m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite3").GetComponent<UISprite>().MakePixelPerfect();
        m_parent.transform.FindChild("DragPanel/InfoTittle/Sprite4").GetComponent<UISprite>().MakePixelPerfect();
    }
}

/// <summary>
/// Call order is Init, then AddItem for each item, then ShowResult. ClearData empties the pending
/// items for the next run.
/// </summary>
public class CollectResult
{
    List<ItemDto> itemList;
    GameObject m_reward;
    List<GameObject> m_RewardList;

    public CollectResult()
    {
    }
	/// <summary>
	/// Must run before any other method, since it creates both lists.
	/// </summary>
	public void Init(GameObject prefab)
    {
        m_reward = prefab;
        itemList = new List<ItemDto>();
        m_RewardList = new List<GameObject>();
    }

    /// <summary>
    /// Clears only the pending items. Icons already shown stay until the next ShowResult removes
    /// them.
    /// </summary>
    public void ClearData()
    {
        itemList.Clear();
    }

    public void AddItem(ItemDto item)
    {
        itemList.Add(item);
    }

    /// <summary>
    /// Opens the panel, removes the icons from the last call and creates one icon per pending item.
    /// Quality 1 to 6 chooses the frame, with 5 and 6 both orange; any other value keeps the
    /// prefab's frame.
    /// </summary>
    public void ShowResult()
    {
        gameGlobal.g_Search.transform.FindChild("ResultTips").gameObject.SetActive(true);
        // Detached before the deferred Destroy, so the final Reposition lays out only the new
        // icons.
        gameGlobal.g_Search.transform.FindChild("ResultTips/RewardPanel/RewardList").DetachChildren();
        for (int i = 0; i < m_RewardList.Count; ++i)
        {
            Object.Destroy(m_RewardList[i]);
        }
        m_RewardList.Clear();
        for (int i = 0; i < itemList.Count; ++i)
        {
            GameObject item = NGUITools.AddChild(gameGlobal.g_Search.transform.FindChild("ResultTips/RewardPanel/RewardList").gameObject, m_reward);
            // Adds the SRewardItem component by its type name and initializes it with the item's
            // config id.
            SRewardItem itemMgr = item.AddComponent("SRewardItem") as SRewardItem;
            itemMgr.Init(item, itemList[i].itemconfigId);
            ItemMoudleData data = fileMgr.GetInstance().GetData(itemList[i].itemconfigId, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            if (data.quality == 1)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "WriteFram";
            }
            else if (data.quality == 2)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "GreemFrame";
            }
            else if (data.quality == 3)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "BlueFrame";
            }
            else if (data.quality == 4)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "PurpleFrame";
            }
            else if (data.quality == 5)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "OrangeFrame";
            }
            else if (data.quality == 6)
            {
                item.transform.FindChild("LockBorder").GetComponent<UISprite>().spriteName = "OrangeFrame";
            }
            // The sprite name comes from the resource table through imageID, while the atlas comes
            // from g_IconData by the item's ID. Both are applied to the same icon sprite.
            ResourceMoudleData resourcedata = fileMgr.GetInstance().GetData(data.imageID, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
            item.transform.FindChild("icon").GetComponent<UISprite>().spriteName = resourcedata.headName;
            UIAtlas atlas;
            string spriteName;
            gameGlobal.g_IconData.GetData(IconType.Item, data.ID, out atlas, out spriteName);
            item.transform.FindChild("icon").GetComponent<UISprite>().atlas = atlas;
            item.transform.FindChild("LockBorder").localPosition = new Vector3(0, 0, -1);
            item.transform.FindChild("Num").gameObject.SetActive(true);
            item.transform.FindChild("Num").GetComponent<UILabel>().text = itemList[i].count.ToString();
            m_RewardList.Add(item);
        }
        // Lays out the grid once, after all icons have been added.
        gameGlobal.g_Search.transform.FindChild("ResultTips/RewardPanel/RewardList").GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Only hides the panel. The pending items and created icons stay in place.
    /// </summary>
    public void HideResult()
    {
        gameGlobal.g_Search.transform.FindChild("ResultTips").gameObject.SetActive(false);
    }
}
