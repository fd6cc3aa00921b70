/*
 * Shows the list of pending friend requests as rows under one parent object and handles its clean
 * and agree buttons. OnReceiveUpdateMessage stores the incoming list and calls show, which
 * destroys the old rows and builds one prefab row per entry, naming each row by its 1-based
 * position. AgreeOnClick reads that name back to pick the list entry and keeps it in Tempselect so
 * DelItem can later remove the same row, while CleanIten removes every row.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameLogical;
using common;

public class FriendAplication : UIParent
{
    GameObject m_buttonClaen;
    GameObject m_RecFriPrefab;
    GameObject m_RecParent;
    GameObject temp;
    /// <summary>
    /// Name of the row last agreed to; DelItem looks the row up by it, so AgreeOnClick must have
    /// set it first.
    /// </summary>
    string Tempselect;
    /// <summary>
    /// Latest list from OnReceiveUpdateMessage; row names index into it, so it has to match the
    /// rows show built.
    /// </summary>
    List<RecommendFriendDto> recommendFriendDto;


    public FriendAplication(Transform parent)
        : base(parent.gameObject)
    {
        m_buttonClaen = parent.FindChild("NGUIPixelFix/Button/Claen").gameObject;
        m_RecParent = parent.FindChild("NGUIPixelFix/FriendData/Panel/FriendItems").gameObject;
        // The row prefab comes from the friend UI's object list, so g_FriendUI must exist before
        // this constructor runs.
        m_RecFriPrefab = gameGlobal.g_FriendUI.m_objList["AppItem"] as GameObject;
        UIEventListener.Get(m_buttonClaen).onClick += new UIEventListener.VoidDelegate(CleanOnClick);
        
    }
    public void CleanOnClick(GameObject go)
    {
        // Sends the clean request with no payload; the rows stay on screen until CleanIten runs.
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.FRIEND_CLEAN, null);
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    


    public void OnReceiveUpdateMessage(List<RecommendFriendDto> refDto)
    {
        gameGlobal.g_FriendUI.Switch();
        recommendFriendDto = refDto;
        show();
    }
    public override void show()
    {
        // Destroy is deferred to the end of the frame, so childCount does not shrink while this
        // loop runs and each index is reached.
        if (m_RecParent.transform.childCount != 0)
        {
            for (int i = 0; i < m_RecParent.transform.childCount; i++)
            {
                GameObject.Destroy(m_RecParent.transform.GetChild(i).gameObject);
            }
        }
        if (recommendFriendDto != null)
        {
            Debug.Log("Num" + recommendFriendDto.Count);
            for (int i = 1; i <= recommendFriendDto.Count;i++ )
            {
                
               temp = NGUITools.AddChild(m_RecParent, m_RecFriPrefab);
                temp.transform.FindChild("Name").GetComponent<UILabel>().text = recommendFriendDto[i - 1].friendName;
                temp.transform.FindChild("Level").GetComponent<UILabel>().text = recommendFriendDto[i - 1].friendLv.ToString();
                temp.transform.FindChild("Rate").GetComponent<UILabel>().text = recommendFriendDto[i - 1].winRate.ToString()+"%";
                temp.transform.FindChild("Rangking").GetComponent<UILabel>().text = recommendFriendDto[i - 1].rank.ToString();
                // Replaces every "11" in the decimal text of the image id with "51" to get the
                // resource id, e.g. 1101 becomes 5101.
                int id =int.Parse( recommendFriendDto[i - 1].friendImage.ToString().Replace("11","51"));

                ResourceMoudleData data1 = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(id, CsvType.CSV_TYPE_RESOUCE);
                UIAtlas tempatlas = null;
                string tempstring = string.Empty;

                // When the resource entry is named "None", the raw image id is used for the icon,
                // and only for these two head paths; for any other path the atlas stays null and
                // the sprite name empty.
                if (data1.name == "None")
                {
                    if (data1.headPath == "MonsterIconPre")//怪物头像
                    {
                        gameGlobal.g_IconData.GetData(IconType.RoundHead, recommendFriendDto[i - 1].friendImage, out tempatlas, out tempstring);
                    }
                    else if (data1.headPath == "ItemIconPre")//道具头像
                    {
                        gameGlobal.g_IconData.GetData(IconType.RoundHead, recommendFriendDto[i - 1].friendImage, out tempatlas, out tempstring);
                    }
                }
                else
                {
                    gameGlobal.g_IconData.GetData(IconType.RoundHead, id, out tempatlas, out tempstring);
                    //玩家头像
                }
               
                temp.transform.FindChild("Icon").GetComponent<UISprite>().atlas = tempatlas;
                temp.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = tempstring;
                UIEventListener.Get(temp.transform.FindChild("Agree").gameObject).onClick+=new UIEventListener.VoidDelegate(AgreeOnClick);
                // Rows are named 1..Count and placed 120 units apart downward, e.g. the third row
                // sits at y = -240.
                temp.name = i.ToString();
                temp.transform.localPosition = new Vector3(0f, - 120 * (i - 1), 0f);
                

            }
            
        }
        base.show();
    }
    public void AgreeOnClick(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        Dictionary<string, object> dict = new Dictionary<string,object>();
        Tempselect = go.transform.parent.name;
        // The button's parent is the row, whose 1-based name minus one is the list index; e.g. row
        // "2" sends the friendId of entry 1.
        dict.Add("friendId", recommendFriendDto[int.Parse(go.transform.parent.name) - 1].friendId);
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.FRIEND_AGREE_ADD_FRIEND, dict);
        Debug.Log("Agree" + go.transform.parent.name);
        AppUtility.Singleton<GameDataCenter>.GetInstance().addFriend = true;
    }
    public void DelItem()
    {
        GameObject temp = m_RecParent.transform.FindChild(Tempselect).gameObject;
        // Detaching first takes the row out of the hierarchy at once, so the grid reposition
        // flagged below no longer counts it even though Destroy is deferred.
        temp.transform.parent = null;
        GameObject.Destroy(temp);
        m_RecParent.GetComponent<UIGrid>().repositionNow = true;
    }
    public void CleanIten()
    {
        int count = m_RecParent.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Always takes child 0 because detaching it shifts the rest down; the count read
            // before the loop bounds it instead of the live childCount.
            GameObject temp = m_RecParent.transform.GetChild(0).gameObject;
            temp.transform.parent = null;
            GameObject.Destroy(temp);
        }
    }

}
