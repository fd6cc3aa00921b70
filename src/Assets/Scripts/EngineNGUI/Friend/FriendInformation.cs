/*
 * Shows one friend's detail panel and handles deleting that friend. OnReceiveUpdateMessage stores
 * the FriendDto and its id and then calls show, which fills the FriendItem labels and head icon.
 * Because show and DelOnClick read FLDto, OnReceiveUpdateMessage must run before either of them.
 * Deleting takes two steps: DelOnClick opens the DeleteEnsure dialog and disables the three action
 * buttons, and NoOnClick closes the dialog and re-enables them. YesOnClick only sends the delete
 * request for the stored id, and DelFriend later hides the panel, restores the dialog and buttons,
 * and requests the friend view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameMessgeHandle;
using GameMessgeHandle.ChatMessageCompoment;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using AppUtility;
using MuscClip;

public class FriendInformation : UIParent
{
    public GameObject m_buttomPK;
    public GameObject m_buttomChat;
    public GameObject m_buttomDel;
    public GameObject m_buttomYes;
    public GameObject m_buttomNo;
    public GameObject m_DelFriendName;
    public GameObject m_FriendItem;
    /// <summary>
    /// Friend id that YesOnClick sends; OnReceiveUpdateMessage sets it together with FLDto.
    /// </summary>
    public string m_curFriendId;
    /// <summary>
    /// Data of the friend on display; it stays null until OnReceiveUpdateMessage runs, and show and
    /// DelOnClick both dereference it.
    /// </summary>
    public FriendDto FLDto = null;
    private DictionaryData m_DicData;
    /// <summary>
    /// These strings are read once from the dictionary table in the constructor: Unio, Money and
    /// Login are label prefixes placed before a full-width colon, and Year, Date and Day follow the
    /// year, month and day numbers of the login date.
    /// </summary>
    private String Money;
    private String MoneyData;
    private String Unio;
    private String Login;
    private String Year;
    private String Date;
    private String Day;

    private Transform Bottons;

    public FriendInformation(Transform parent)
        : base(parent.gameObject)
    {
        m_buttomPK = parent.FindChild("NGUIPixelFix/Button/PK").gameObject;
        m_buttomChat = parent.FindChild("NGUIPixelFix/Button/Chat").gameObject;
        m_buttomDel = parent.FindChild("NGUIPixelFix/Button/Delete").gameObject;
        m_FriendItem = parent.FindChild("NGUIPixelFix/FriendItem").gameObject;
        m_buttomYes = parent.FindChild("NGUIPixelFix/DeleteEnsure/Yes").gameObject;
        m_buttomNo = parent.FindChild("NGUIPixelFix/DeleteEnsure/No").gameObject;
        m_DelFriendName = parent.FindChild("NGUIPixelFix/DeleteEnsure/Label").gameObject;

        // Looked up from parent.parent rather than this panel, so the path is relative to the
        // enclosing object; DelFriend shows this group again.
        Bottons = parent.parent.FindChild("NGUIPixelFix/Button");

        // Each lookup reuses m_DicData and keeps only the row's str, so the label texts are fixed
        // at construction.
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(57, CsvType.CSV_TYPE_DICTIONARY);
        Unio = m_DicData.str;
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(58, CsvType.CSV_TYPE_DICTIONARY);
        Money = m_DicData.str;
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(59, CsvType.CSV_TYPE_DICTIONARY);
        Login = m_DicData.str;
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(60, CsvType.CSV_TYPE_DICTIONARY);
        Year = m_DicData.str;
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(61, CsvType.CSV_TYPE_DICTIONARY);
        Date = m_DicData.str;
        m_DicData = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(62, CsvType.CSV_TYPE_DICTIONARY);
        Day = m_DicData.str;

        UIEventListener.Get(m_buttomPK).onClick += PKOnClick;
        UIEventListener.Get(m_buttomChat).onClick += ChatOnClick;
        UIEventListener.Get(m_buttomDel).onClick += DelOnClick;
        UIEventListener.Get(m_buttomYes).onClick += YesOnClick;
        UIEventListener.Get(m_buttomNo).onClick += NoOnClick;
    }

    /// <summary>
    /// ChallengeButton Clicked
    /// </summary>
    public void PKOnClick(GameObject go)
    {
    }

    /// <summary>
    /// ChatButton Clicked
    /// </summary>
    public void ChatOnClick(GameObject go)
    {
    }

    /// <summary>
    /// DelButton Clicked
    /// </summary>
    public void DelOnClick(GameObject go)
    {
        // The dialog text is rebuilt on every click from this row's str plus a new line and the
        // friend's name in quotes followed by a question mark.
        DictionaryData m_DicDataNew = (DictionaryData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(67, CsvType.CSV_TYPE_DICTIONARY);

        // Delete sits under Button, whose parent is NGUIPixelFix, so this reaches
        // NGUIPixelFix/DeleteEnsure, the same object that holds Yes, No and Label.
        m_buttomDel.transform.parent.parent.FindChild("DeleteEnsure").gameObject.SetActive(true);
        m_DelFriendName.GetComponent<UILabel>().text = m_DicDataNew.str + "\n“" + FLDto.friendName + "”?";
        // With the colliders off, PK, Chat and Delete cannot be clicked while the dialog is open;
        // NoOnClick and DelFriend turn them back on.
        m_buttomChat.GetComponent<BoxCollider>().enabled = false;
        m_buttomPK.GetComponent<BoxCollider>().enabled = false;
        m_buttomDel.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// YesButton Clicked
    /// </summary>
    public void YesOnClick(GameObject go)
    {
        // Only the request is sent here: the dialog stays open and the buttons stay disabled until
        // NoOnClick or DelFriend resets them.
        Dictionary<string, object> m_Option = new Dictionary<string, object>();
        m_Option.Add("friendId", m_curFriendId);
        main.SendNetMessage(BuildingMessageRegister.FRIEND_DELETE, m_Option);
    }

    /// <summary>
    /// NoButton Clicked
    /// </summary>
    public void NoOnClick(GameObject go)
    {
        m_buttomDel.transform.parent.parent.FindChild("DeleteEnsure").gameObject.SetActive(false);
        m_buttomChat.GetComponent<BoxCollider>().enabled = true;
        m_buttomPK.GetComponent<BoxCollider>().enabled = true;
        m_buttomDel.GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// UI Logic
    /// </summary>
    public void DelFriend()
    {
        // Swaps the detail view for the default view, then undoes everything DelOnClick changed so
        // the next opening starts from the normal button state.
        gameGlobal.g_FriendUI.m_FriendInformation.SetActive(false);
        gameGlobal.g_FriendUI.m_FriendDefalt.SetActive(true);
        m_buttomDel.transform.parent.parent.FindChild("DeleteEnsure").gameObject.SetActive(false);
        m_buttomChat.GetComponent<BoxCollider>().enabled = true;
        m_buttomPK.GetComponent<BoxCollider>().enabled = true;
        m_buttomDel.GetComponent<BoxCollider>().enabled = true;
        main.SendNetMessage(BuildingMessageRegister.FRIEND_VIEW_FRIEND, null);
        Bottons.gameObject.SetActive(true);
    }

    /// <summary>
    /// Receive From Client
    /// </summary>
    /// <param name="FDto"></param>
    public void OnReceiveUpdateMessage(FriendDto FDto)
    {
        // Both fields must be set before show, which reads FLDto; the default view is hidden only
        // after the details are drawn.
        FLDto = FDto;
        m_curFriendId = FDto.friendId;
        show();
        gameGlobal.g_FriendUI.m_FriendDefalt.hide();
    }

    /// <summary>
    /// UI 
    /// </summary>
    public override void show()
    {
        m_FriendItem.transform.FindChild("Name").GetComponent<UILabel>().text = FLDto.friendName;
        m_FriendItem.transform.FindChild("Level").GetComponent<UILabel>().text = FLDto.friendLv.ToString();
        // winRate is printed as it is with a percent sign appended; it is not scaled.
        m_FriendItem.transform.FindChild("Rate").GetComponent<UILabel>().text = FLDto.winRate.ToString()+"%";
        m_FriendItem.transform.FindChild("Rangking").GetComponent<UILabel>().text = FLDto.rank.ToString();
        m_FriendItem.transform.FindChild("Union").GetComponent<UILabel>().text = Unio + "：" + FLDto.guildName;
        m_FriendItem.transform.FindChild("Gold").GetComponent<UILabel>().text = Money + "：";

		// Every occurrence of the digit pair 11 in the decimal image id becomes 51, not just a
		// prefix; for example 1101 becomes 5101 and 1111 becomes 5151. The result is the key into
		// the resource table.
		int imageID = int.Parse(FLDto.friendImage.ToString().Replace("11", "51"));
		ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(imageID, CsvType.CSV_TYPE_RESOUCE);
		UIAtlas A = null;
		string headSN = string.Empty;

		// When the resource is named None, the icon comes from the unchanged friendImage as a
		// round head; any other resource uses the rewritten id as a square head. GetData fills A
		// and headSN.
		if (res.name == "None")
		{
			gameGlobal.g_IconData.GetData(IconType.RoundHead, FLDto.friendImage, out A, out headSN);
		}
		else
		{
			gameGlobal.g_IconData.GetData(IconType.SquareHead, imageID, out A, out headSN);
		}
		m_FriendItem.transform.FindChild("Icon").GetComponent<UISprite>().atlas = A;
		m_FriendItem.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = headSN;


        m_FriendItem.transform.FindChild("GoldData").GetComponent<UILabel>().text = FLDto.gold.ToString();
        // loginDate arrives as a numeric string and is converted from server to client time.
        // DateTime(long) then reads the converted value as ticks, so the conversion must return
        // ticks. Year, month and day are printed without zero padding, each followed by its
        // dictionary suffix.
        long loginDate = long.Parse(FLDto.loginDate);
        loginDate = AppUtility.Singleton<GlobolFun>.GetInstance().SeverTimeToClientTime(loginDate);
        DateTime loginDateTime = new DateTime(loginDate);
        m_FriendItem.transform.FindChild("LoginTime").GetComponent<UILabel>().text = Login + "：" + loginDateTime.Year + Year + loginDateTime.Month + Date + loginDateTime.Day + Day;
        base.show();
    }
}
