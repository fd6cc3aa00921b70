/*
 * Searches for a player by name and shows the single result with an Add button. SearchOnClick
 * sends the input text, and OnReceiveUpdateMessage stores the returned RecommendFriendDto and
 * calls show. show clears the result list and adds one item when the result is not null.
 * AddOnClick sends a friend request for the stored result, and DelFriend removes the first item
 * and asks the grid to lay out again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;
using GameMessgeHandle.ChatMessageCompoment;
using AppUtility;
using MuscClip;
using common;

public class FriendSearch : UIParent
{
	public GameObject m_buttonSearch;
	public GameObject m_Input;

	public GameObject m_RecParent;
	public GameObject m_RecFriPrefab;

	string text;

	GameObject temp;

	/// <summary>
	/// Most recently received search result; AddOnClick builds its request from this value.
	/// </summary>
	RecommendFriendDto m_recFri;

	public FriendSearch(Transform parent)
		: base(parent.gameObject)
	{
		m_buttonSearch = parent.FindChild("NGUIPixelFix/Search").gameObject;
		m_Input = parent.FindChild("NGUIPixelFix/Input").gameObject;
		m_RecParent = parent.FindChild("NGUIPixelFix/SearchList").gameObject;
		m_RecFriPrefab = gameGlobal.g_FriendUI.m_objList["SerItem"] as GameObject;
		UIEventListener.Get(m_buttonSearch).onClick += SearchOnClick;
	}

	public void SearchOnClick(GameObject go)
	{
		Dictionary<string, object> m_Option = new Dictionary<string, object>();
		// The UIInput value is sent unchanged under the key name.
		m_Option.Add("name", m_Input.GetComponent<UIInput>().value);
		main.SendNetMessage(BuildingMessageRegister.FRIEND_SEARCH, m_Option);

		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(go);
	}

	/// <summary>
	/// Receives the search result
	/// and displays it.
	/// </summary>
	/// <param name="recFri">Recommendation friend.</param>
	public void OnReceiveUpdateMessage(RecommendFriendDto recFri)
	{
		m_recFri = recFri;
		show();
	}


	/// <summary>
	/// UI 
	/// </summary>
	public override void show()
	{
		// Destroy is deferred to the end of the frame, so the children stay attached and
		// childCount stays fixed while this loop walks them by index.
		if (m_RecParent.transform.childCount != 0)
		{
			for (int i = 0; i < m_RecParent.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(m_RecParent.transform.GetChild(i).gameObject);
			}
		}

		// A null result only clears the list and adds nothing.
		if (m_recFri != null)
		{
			temp = NGUITools.AddChild(m_RecParent, m_RecFriPrefab);
			temp.transform.FindChild("Name").GetComponent<UILabel>().text = m_recFri.friendName;
			temp.transform.FindChild("Level").GetComponent<UILabel>().text = m_recFri.friendLv.ToString();
			temp.transform.FindChild("Rate").GetComponent<UILabel>().text = m_recFri.winRate.ToString()+"%";
			temp.transform.FindChild("Rangking").GetComponent<UILabel>().text = m_recFri.rank.ToString();

			// Same digit rewrite and lookup as in the recommend list: each 11 in the image id
			// becomes 51.
			int imageID = int.Parse(m_recFri.friendImage.ToString().Replace("11", "51"));
			ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(imageID, CsvType.CSV_TYPE_RESOUCE);
			UIAtlas A = null;
			string headSN = string.Empty;

			// When the resource is named None, only MonsterIconPre and ItemIconPre load an icon;
			// otherwise A stays null and headSN stays empty.
			if (res.name == "None")
			{
				if (res.headPath == "MonsterIconPre")
				{
					gameGlobal.g_IconData.GetData(IconType.RoundHead, m_recFri.friendImage, out A, out headSN);

				}
                else if (res.headPath == "ItemIconPre")
				{
					gameGlobal.g_IconData.GetData(IconType.RoundHead, m_recFri.friendImage, out A, out headSN);
				}

			}
			else
			{

				gameGlobal.g_IconData.GetData(IconType.RoundHead, imageID, out A, out headSN);
			}
			temp.transform.FindChild("Icon").GetComponent<UISprite>().atlas = A;
			temp.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = headSN;


			UIEventListener.Get(temp.transform.FindChild("Add").gameObject).onClick += AddOnClick;
		}
		base.show();
	}

	/// <summary>
	/// Add fri
	/// </summary>
	/// <param name="go"></param>
	public void AddOnClick(GameObject go)
	{
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(go);

		Dictionary<string, object> m_Option = new Dictionary<string, object>();
		// The request targets m_recFri; go is used only for the sound, the click effect and the
		// log.
		m_Option.Add("friendId", m_recFri.friendId);
		main.SendNetMessage(BuildingMessageRegister.FRIEND_APPLY_ADD_FRIEND, m_Option);

		Debug.Log("Add" + go.transform.parent.name);
	}

	public void DelFriend()
	{
		// show adds at most one item, so removing child 0 empties the list; detaching it first
		// lets the grid reposition skip it before Destroy takes effect.
		if (m_RecParent.transform.childCount != 0)
		{
			GameObject go = m_RecParent.transform.GetChild(0).gameObject;
			go.transform.parent = null;
			UnityEngine.Object.Destroy(go);
		}
		m_RecParent.GetComponent<UIGrid>().repositionNow = true;
	}
}
