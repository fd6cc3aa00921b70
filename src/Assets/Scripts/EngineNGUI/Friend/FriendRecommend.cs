/*
 * Lists recommended players and sends friend requests for them. RefreshOnClick requests a list,
 * and OnReceiveUpdateMessage switches the friend UI, stores the list and calls show. show destroys
 * the old items and spawns one prefab per entry, naming each by its 1-based position in the list.
 * AddOnClick maps a click back to its entry through that name, sends the request and removes the
 * item. The stored list itself is never shortened, so the remaining names still index it correctly
 * after removals.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using GameMessgeHandle;
using GameMessgeHandle.ChatMessageCompoment;
using AppUtility;
using MuscClip;
using common;

public class FriendRecommend : UIParent
{
	private GameObject m_ButtonRefresh;
	private GameObject m_RecFriPrefab;
	private GameObject m_RecParent;
	private GameObject temp;
	/// <summary>
	/// Name of the item that AddOnClick removed most recently.
	/// </summary>
	private string name;
	/// <summary>
	/// List from the last update; item names index into it, so it must not change while those items
	/// exist.
	/// </summary>
	private List<RecommendFriendDto> recommendFriendDto;

	public FriendRecommend(Transform parent)
		: base(parent.gameObject)
	{
		m_ButtonRefresh = parent.FindChild("NGUIPixelFix/Button/Refresh").gameObject;
		m_RecParent = parent.FindChild("NGUIPixelFix/FriendData/Panel/FriendItems").gameObject;
		// Prefab taken from the shared friend UI object list under the key RecItem; the as cast
		// gives null if that entry is not a GameObject.
		m_RecFriPrefab = gameGlobal.g_FriendUI.m_objList["RecItem"] as GameObject;

		UIEventListener.Get(m_ButtonRefresh).onClick += RefreshOnClick;
	}

	/// <summary>
	/// Refresh
	/// </summary>
	public void RefreshOnClick(GameObject go)
	{
		// Only the request is sent; the items stay as they are until OnReceiveUpdateMessage
		// replaces the list.
		main.SendNetMessage(BuildingMessageRegister.FRIEND_RECOMMEND_FRIEND, null);
        Debug.Log("Refresh");

		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		gameGlobal.ClickEffect(go);
	}

	/// <summary>
	/// Receive From Client
	/// </summary>
	/// <param name="recFriendDto"></param>
	public void OnReceiveUpdateMessage(List<RecommendFriendDto> recFriendDto)
	{

		gameGlobal.g_FriendUI.Switch();
		
		recommendFriendDto = recFriendDto;
        
        show();
	}

    /// <summary>
    /// UI 
    /// </summary>
    public override void show()
    {
        GameObject go;
        // The count is read once because each pass detaches child 0 before Destroy, which shrinks
        // childCount immediately even though Destroy only takes effect later in the frame. Without
        // the detach, GetChild(0) would return the same object on every pass.
        int childCount = m_RecParent.transform.childCount;

        if (childCount != 0)
        {
            for (int i = 0; i < childCount; i++)
            {
                go = m_RecParent.transform.GetChild(0).gameObject;
                go.transform.parent = null;
                UnityEngine.Object.Destroy(go);
            }
        }

        if (recommendFriendDto != null)
        {
            Debug.Log("Num" + recommendFriendDto.Count);
			// The loop is 1-based so that i is the item name and i - 1 the list index; for
			// example, i = 3 reads entry 2, is named 3 and sits at y = -240.
			for (int i = 1; i <= recommendFriendDto.Count; i++)
			{
				go = NGUITools.AddChild(m_RecParent, m_RecFriPrefab);
				go.transform.FindChild("Name").GetComponent<UILabel>().text = recommendFriendDto[i - 1].friendName;
				go.transform.FindChild("Level").GetComponent<UILabel>().text = recommendFriendDto[i - 1].friendLv.ToString();
				go.transform.FindChild("Rate").GetComponent<UILabel>().text = recommendFriendDto[i - 1].winRate.ToString()+"%";
				go.transform.FindChild("Rangking").GetComponent<UILabel>().text = recommendFriendDto[i - 1].rank.ToString();

				int imageID = int.Parse(recommendFriendDto[i - 1].friendImage.ToString().Replace("11", "51"));
				ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(imageID, CsvType.CSV_TYPE_RESOUCE);
				UIAtlas A = null;
				string headSN = string.Empty;

				// When the resource is named None, only headPath MonsterIconPre or ItemIconPre
				// loads an icon, both from the unchanged friendImage. Any other headPath leaves A
				// null and headSN empty, and those empty values are still assigned to the sprite.
				if (res.name == "None")
				{
					if (res.headPath == "MonsterIconPre")
					{
						gameGlobal.g_IconData.GetData(IconType.RoundHead, recommendFriendDto[i - 1].friendImage, out A, out headSN);
					}
					else if (res.headPath == "ItemIconPre")
					{
						gameGlobal.g_IconData.GetData(IconType.RoundHead, recommendFriendDto[i - 1].friendImage, out A, out headSN);
					}
				}
				else
				{
					gameGlobal.g_IconData.GetData(IconType.RoundHead, imageID, out A, out headSN);
				}

				go.transform.FindChild("Icon").GetComponent<UISprite>().atlas = A;
				go.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = headSN;


				Debug.Log(recommendFriendDto[i - 1].friendImage.ToString());
				// The handler goes onto a newly created object, so each Add button receives it
				// once.
				UIEventListener.Get(go.transform.FindChild("Add").gameObject).onClick += AddOnClick;

				go.name = i.ToString();
				// Items are spaced 120 units apart by hand here; after a removal, AddOnClick and
				// Refresh hand the layout over to the UIGrid.
				go.transform.localPosition = new Vector3(0, -120 * (i - 1), 0);
			}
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
		// go is the Add button, and its parent's name is the 1-based index set in show, so
		// clicking item 2 reads entry 1.
		m_Option.Add("friendId", recommendFriendDto[int.Parse(go.transform.parent.name) - 1].friendId);
        main.SendNetMessage(BuildingMessageRegister.FRIEND_APPLY_ADD_FRIEND, m_Option);

        Debug.Log("Add" + go.transform.parent.name);

        name = go.transform.parent.name;
        // The item is detached before Destroy so the grid reposition no longer counts it in the
        // same frame.
        GameObject child = m_RecParent.transform.FindChild(name).gameObject;
        child.transform.parent = null;
        UnityEngine.Object.Destroy(child);
        m_RecParent.GetComponent<UIGrid>().repositionNow = true;
	}

	public void Refresh()
	{
		m_RecParent.GetComponent<UIGrid>().repositionNow = true;
	}
}
