/*
 * Runs the friends screen. LoadObject hides the screen and requests four item prefabs from the
 * "Friend" bundle, and LoadChildObj calls show once all four have arrived. The first show builds
 * the five sub-panels and wires the tab and return buttons; every show refreshes the friend list
 * and the notice marker from GameDataCenter. Tab clicks record the choice in the static
 * FriendUISelect and in curObj, and some of them request data from the server. Switch uses
 * FriendUISelect to hide the other panels and move the tab highlight; return resets the choice and
 * hide unloads the bundles.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using System;
using GameMessgeHandle;
using MuscClip;
public class FriendUI : UIBass
{
    /// <summary>
    /// Static, so it outlives this instance; OnReturnButtonClicked sets it back to true.
    /// </summary>
    public static bool isFirst = true;
    public FriendDefalt        m_FriendDefalt;
	public FriendInformation   m_FriendInformation;
    public FriendAplication    m_FriendAplication;
    public FriendRecommend     m_FriendRecommend;
    public FriendSearch        m_FriendSearch;
    private Transform          title;
    /// <summary>
    /// Filled once, in the first show, with the five panels keyed by their transform names.
    /// </summary>
    public Dictionary<string,UIParent> m_FriendUIDictionary;
    private UILabel FriendNum;
    /// <summary>
    /// Holds the selected tab as one of "Defalt", "Search", "Recommend" or "Aplication"; Switch and
    /// OnReturnButtonClicked branch on this exact text. Being static, it keeps its value between
    /// openings until return resets it to "Defalt".
    /// </summary>
    public static string FriendUISelect = "Defalt";
    public bool            IsShow       = false; 
    private GameObject     m_Info;
    private GameObject     m_BottonDefalt;
    private GameObject     m_BottonSearch;
    private GameObject     m_BottonRecommend;
    private GameObject     m_BottonAplication;
    /// <summary>
    /// The panel OnReturnButtonClicked slides out, so it has to be set before return is clicked;
    /// every show sets it to the default panel.
    /// </summary>
    private UIParent       curObj;
	/// <summary>
	/// The tab button now drawn as selected. Each restyle first gives this button the unselected
	/// look (sprite UI_biaoqian_001, depth 1), then gives the new one the selected look
	/// (UI_biaoqian_002, depth 3).
	/// </summary>
	private Transform m_Currenchoice;
    public static bool m_DeleteType = false;
	/// <summary>
	/// Counts finished prefab loads; LoadChildObj compares it with 4, the number of requests made
	/// in LoadObject.
	/// </summary>
	private int LoadNum=0;
    public override void LoadObject() 
	{
        // Deactivated before loading starts, so the screen stays hidden until the prefabs are in
        // and show has run.
        gameObject.SetActive(false);
		base.LoadObject();
		// The base call may already have created the list; it is only created here when still
		// null.
		if(m_objList==null)
		{
			m_objList = new Dictionary<string, UnityEngine.Object>();
		}
		// All four requests use the same callback, so the order in which they finish does not
		// matter. Only RecItem sets isDispose to false.
		MGResouce.LoadUIData data=new MGResouce.LoadUIData();
		data.packName="Friend";
		data.LoadUICallBack=LoadChildObj;
		data.name="DefItem";
		MGResouce.BundleMgr.Instance.LoadUI(data);
		
		MGResouce.LoadUIData data1=new MGResouce.LoadUIData();
		data1.packName="Friend";
		data1.LoadUICallBack=LoadChildObj;
		data1.name="AppItem";
		MGResouce.BundleMgr.Instance.LoadUI(data1);
		MGResouce.LoadUIData data2=new MGResouce.LoadUIData();
		data2.packName="Friend";
		data2.LoadUICallBack=LoadChildObj;
		data2.name="RecItem";
		data2.isDispose=false;
		MGResouce.BundleMgr.Instance.LoadUI(data2);
		MGResouce.LoadUIData data3=new MGResouce.LoadUIData();
		data3.packName="Friend";
		data3.LoadUICallBack=LoadChildObj;
		data3.name="SerItem";
		MGResouce.BundleMgr.Instance.LoadUI(data3);
	}
	/// <summary>
	/// Casts the callback argument to LoadUIData and stores its loaded object under its name. With
	/// four requests, the first three calls only store; the fourth stores and then calls show.
	/// Dictionary.Add throws if the same name arrives twice.
	/// </summary>
	public void LoadChildObj(object ob)
	{
		LoadNum++;
		// The check matches when the count equals exactly 4, so show runs on the fourth callback,
		// after that prefab has been stored.
		if (LoadNum == 4)
		{
			m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
			this.show();
		}
		else
		{
			m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
		}
	}
    public override void show()
    { 
        // The null check makes this setup run once. Later shows skip it, so the click handlers are
        // not added a second time.
        if(m_FriendDefalt==null)
        {
            FriendNum = transform.FindChild("NGUIPixelFix/title/FriendNumLable/Label").GetComponent<UILabel>();
            title = transform.FindChild("NGUIPixelFix/title");
            m_Info = transform.FindChild("NGUIPixelFix/Button/Info").gameObject;
            m_FriendDefalt = new FriendDefalt(transform.FindChild("FriendDefalt"));
            m_FriendInformation = new FriendInformation(transform.FindChild("FriendInformation"));
            m_FriendAplication = new FriendAplication(transform.FindChild("FriendAplication"));
            m_FriendRecommend = new FriendRecommend(transform.FindChild("FriendRecommend"));
            m_FriendSearch = new FriendSearch(transform.FindChild("FriendSearch"));
            m_BottonDefalt = transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject;
            m_BottonSearch = transform.FindChild("NGUIPixelFix/Button/Find").gameObject;
            m_BottonRecommend = transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject;
            m_BottonAplication = transform.FindChild("NGUIPixelFix/Button/Aplication").gameObject;
            m_FriendUIDictionary = new Dictionary<string, UIParent>();
            m_FriendUIDictionary.Add("FriendDefalt",m_FriendDefalt);
            m_FriendUIDictionary.Add("FriendInformation",m_FriendInformation);
            m_FriendUIDictionary.Add("FriendAplication",m_FriendAplication);
            m_FriendUIDictionary.Add("FriendRecommend",m_FriendRecommend);
            m_FriendUIDictionary.Add("FriendSearch",m_FriendSearch);

            UIEventListener.Get(m_BottonDefalt).onClick += DefaltOnClick;
            UIEventListener.Get(m_BottonSearch).onClick += SearchOnClick;
            UIEventListener.Get(m_BottonRecommend).onClick += RecommendOnClick;
            UIEventListener.Get(m_BottonAplication).onClick += AplicationOnClick;
            UIEventListener.Get(transform.FindChild("NGUIPixelFix/title/Return").gameObject).onClick += OnReturnButtonClicked;
            // Only the default panel starts active, and the highlight starts on the Defalt button,
            // which matches the initial FriendUISelect of "Defalt".
            m_FriendDefalt.SetActive(true);
            m_FriendAplication.SetActive(false);
            m_FriendInformation.SetActive(false);
            m_FriendRecommend.SetActive(false);
            m_FriendSearch.SetActive(false);
			m_Currenchoice = m_BottonDefalt.transform;
        }

        // The marker on the Info button follows friendIsshow, which FriendInfo sets and
        // AplicationOnClick clears.
        if(AppUtility.Singleton<GameDataCenter>.GetInstance().friendIsshow)
        {
            m_Info.SetActive(true);
        }
        else
        {
            m_Info.SetActive(false);
        }
        // Fills the default panel from the cached friend data, then passes the current and maximum
        // friend counts.
        m_FriendDefalt.OnReceiveUpdateMessage(AppUtility.Singleton<GameDataCenter>.GetInstance().FriendData);
        m_FriendDefalt.FriendNum(AppUtility.Singleton<GameDataCenter>.GetInstance().friendcount, AppUtility.Singleton<GameDataCenter>.GetInstance().friendMaxcount);
        UpdateFriendNum();
        // The base show runs before the title slides in with ShowMove.
        base.show();
        curObj = m_FriendDefalt;
        ShowMove(title);
    }

    /// <summary>
    /// Unlike the other tabs, Search sends no network request. It calls Switch to hide the other
    /// panels and then shows the search panel itself.
    /// </summary>
    public void SearchOnClick(GameObject go)
    {

        curObj = m_FriendSearch;
        FriendUISelect = "Search";
        Switch();
        gameGlobal.g_FriendUI.m_FriendSearch.show();
		// Switch's "Search" case has already moved the highlight to the search button. This block
		// resets that same button and highlights it again, so the search button stays selected.
		m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(false);
		m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
		m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 1;
		m_Currenchoice = m_BottonSearch.transform;
		m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(true);
		m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
		m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 3;
        CommonFunction.SetPageClick(go.name, transform.FindChild("NGUIPixelFix/Button/Aplication").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Find").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// Sends the recommend request with no payload. Unlike SearchOnClick, it does not call Switch
    /// or show a panel here.
    /// </summary>
    public void RecommendOnClick(GameObject go)
    {
        curObj = m_FriendRecommend;
        FriendUISelect = "Recommend";
        main.SendNetMessage(BuildingMessageRegister.FRIEND_RECOMMEND_FRIEND, null);
        CommonFunction.SetPageClick(go.name, transform.FindChild("NGUIPixelFix/Button/Aplication").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Find").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// Requests the application list and clears both the marker and friendIsshow, so the next show
    /// keeps the marker hidden.
    /// </summary>
    public void AplicationOnClick(GameObject go)
    {
        FriendUISelect = "Aplication";
        main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_APPLY, null);
        m_Info.SetActive(false);
        AppUtility.Singleton<GameDataCenter>.GetInstance().friendIsshow = false;
        curObj = m_FriendAplication;
        CommonFunction.SetPageClick(go.name, transform.FindChild("NGUIPixelFix/Button/Aplication").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Find").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// Requests the friend list again and clears the addFriend flag in GameDataCenter.
    /// </summary>
    public void DefaltOnClick(GameObject go)
    {
        curObj = m_FriendDefalt;
        FriendUISelect = "Defalt";
        main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
        AppUtility.Singleton<GameDataCenter>.GetInstance().addFriend = false;
        CommonFunction.SetPageClick(go.name, transform.FindChild("NGUIPixelFix/Button/Aplication").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Find").gameObject,
                                     transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// Only sets the flag; the Info marker shows it when show runs next.
    /// </summary>
    public void FriendInfo()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().friendIsshow = true;
       
    }
    /// <summary>
    /// Acts on the panels through gameGlobal.g_FriendUI instead of this instance's own fields.
    /// Every case hides the other three panels and moves the highlight to its own button. Every
    /// case except "Search" also clears the search results and empties the search input. A value
    /// that matches no case, such as "Information", changes nothing.
    /// </summary>
    public void Switch()
    {
        switch (FriendUISelect)
        {
            case "Defalt":
                gameGlobal.g_FriendUI.m_FriendAplication.hide();
                gameGlobal.g_FriendUI.m_FriendRecommend.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
                gameGlobal.g_FriendUI.m_FriendSearch.m_Input.GetComponent<UIInput>().value = string.Empty;

				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(false);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 1;
				m_Currenchoice = m_BottonDefalt.transform;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(true);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 3;
                break;
            case "Aplication":
                gameGlobal.g_FriendUI.m_FriendDefalt.hide();
                gameGlobal.g_FriendUI.m_FriendRecommend.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
                gameGlobal.g_FriendUI.m_FriendSearch.m_Input.GetComponent<UIInput>().value = string.Empty;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(false);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 1;
				m_Currenchoice = m_BottonAplication.transform;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(true);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 3;
                break;
            case "Recommend":
                gameGlobal.g_FriendUI.m_FriendDefalt.hide();
                gameGlobal.g_FriendUI.m_FriendAplication.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.hide();
                gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
                gameGlobal.g_FriendUI.m_FriendSearch.m_Input.GetComponent<UIInput>().value = string.Empty;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(false);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 1;
				m_Currenchoice = m_BottonRecommend.transform;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(true);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 3;
                break;
            case "Search":
                gameGlobal.g_FriendUI.m_FriendDefalt.hide();
                gameGlobal.g_FriendUI.m_FriendAplication.hide();
                gameGlobal.g_FriendUI.m_FriendRecommend.hide();

				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(false);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 1;
				m_Currenchoice = m_BottonSearch.transform;
				m_Currenchoice.FindChild("Sprite (SharpSelect)").gameObject.SetActive(true);
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";
				m_Currenchoice.FindChild("Background").GetComponent<UISprite>().depth = 3;
                break;
        }
    }

    /// <summary>
    /// Runs every frame and hands this screen to gameGlobal.ExitToMainPage.
    /// </summary>
    public void Update()
    {
        gameGlobal.ExitToMainPage(this);
    }

    #region updata All
    private void UpdateFriendNum()
    {
    }
    #endregion
    /// <summary>
    /// Clears friendUIShow and resets isFirst. Each listed case sets FriendUISelect back to
    /// "Defalt" and shows the main page; "Search" also clears its results and input first. A value
    /// outside the cases skips the main page but still slides curObj out.
    /// </summary>
    private void OnReturnButtonClicked(GameObject go)
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().friendUIShow = false;
        isFirst = true;
        switch (FriendUISelect)
        {
            case "Defalt":
                FriendUISelect = "Defalt";
                gameGlobal.GameMainShow();
                break;
            case "Aplication":
                FriendUISelect = "Defalt";
                gameGlobal.GameMainShow();
                break;
            case "Information":
                FriendUISelect = "Defalt";
                gameGlobal.GameMainShow();
                break;
            case "Recommend":
                FriendUISelect = "Defalt";
                gameGlobal.GameMainShow();
                break;
            case "Search":
                gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
                gameGlobal.g_FriendUI.m_FriendSearch.m_Input.GetComponent<UIInput>().value = string.Empty;
                FriendUISelect = "Defalt";
                gameGlobal.GameMainShow();
                break;
        }

        // Slides the current panel's parent object out, with 900 passed to hideMove.
        curObj.hideMove(curObj.parentObj, 900);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
    }
	/// <summary>
	/// Hiding always goes through MoveStat, so the bundles are unloaded.
	/// </summary>
	public override void hide()
	{
	    MoveStat();
	}
    
    /// <summary>
    /// Runs the base hide first, then unloads the four item bundles that LoadObject requested, plus
    /// the "UI" bundle of the Friend pack.
    /// </summary>
    public void MoveStat()
    {
        base.hide();
		MGResouce.BundleMgr.Instance.UnloadBundle("Friend", "AppItem");
		MGResouce.BundleMgr.Instance.UnloadBundle("Friend", "DefItem");
		MGResouce.BundleMgr.Instance.UnloadBundle("Friend", "RecItem");
		MGResouce.BundleMgr.Instance.UnloadBundle("Friend", "SerItem");
		MGResouce.BundleMgr.Instance.UnloadBundle("Friend", "UI");
       
    }
}
