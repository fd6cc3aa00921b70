/*
 * One row in the gift recipient list. Init fills the friend's name, level and round head icon from
 * a FriendDto and makes the whole row clickable. Each click toggles the "gou" check mark and adds
 * or removes this friend's id in the shop's SendItemScr.m_userId, then resyncs the selected count
 * and refreshes the totals there. Init must run first, because Click uses the id and the text
 * label it sets. hide destroys the row.
 */
using System;
using UnityEngine;
using System.Resources;
using AppUtility;
using common;
using GameLogical;
using GameLogical.GameEnitity;

using MuscClip;

public class SendItemFriendScr : MonoBehaviour {

    string id;
    string userName;
    UILabel text;
    // Use this for initialization
    public void Init(FriendDto data)
    {
        id = data.friendId;
        // Every "11" in the decimal text of the image id is replaced with "51", which gives a
        // second id for the resource table lookup below.
        int temp = int.Parse(data.friendImage.ToString().Replace("11", "51"));
        text = transform.FindChild("text").GetComponent<UILabel>();
        // The label's prefab text holds a '#' placeholder that becomes the friend name. Because
        // the replacement happens in place, the placeholder is gone after the first Init.
        transform.FindChild("Label").GetComponent<UILabel>().text = transform.FindChild("Label").GetComponent<UILabel>().text.Replace("#", data.friendName);
        transform.FindChild("gou").gameObject.SetActive(false);
        transform.FindChild("Lv").GetComponent<UILabel>().text = data.friendLv.ToString();

        ResourceMoudleData smalldata = fileMgr.GetInstance().GetData(temp, common.CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        UIAtlas atlas = null;
        string name = string.Empty;
        // When the derived resource row is named "None", the atlas comes from the original image
        // id; otherwise it comes from the derived row's ID.
        if (smalldata.name == "None") 
		{
            gameGlobal.g_IconData.GetData(IconType.RoundHead, data.friendImage,out atlas,out name);
        }
        else
        {
            gameGlobal.g_IconData.GetData(IconType.RoundHead, smalldata.ID,out atlas, out name);
        }
        ResourceMoudleData data2 = fileMgr.GetInstance().GetData(data.friendImage, common.CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        transform.FindChild("Icon").GetComponent<UISprite>().atlas = atlas;
        // The sprite name comes from the headName of the original image id's row, not from the
        // name returned by GetData.
        transform.FindChild("Icon").GetComponent<UISprite>().spriteName = data2.headName;
        UIEventListener.Get(gameObject).onClick += Click;
    }
    void Click(GameObject go)
    {   
        // The active state of the check mark is the row's selected state; nothing else stores it.
        if (!transform.FindChild("gou").gameObject.activeSelf)
        {
            text.text = gameGlobal.GetStr(162);
            transform.FindChild("gou").gameObject.SetActive(true);
            gameGlobal.g_Shop.m_sendItem.m_selectManCount++;
            gameGlobal.g_Shop.m_sendItem.m_userId.Add(id);

        }
        else
        {
            text.text = gameGlobal.GetStr(163);
            transform.FindChild("gou").gameObject.SetActive(false);
            gameGlobal.g_Shop.m_sendItem.m_selectManCount--;
            for (int i = 0; i < gameGlobal.g_Shop.m_sendItem.m_userId.Count; i++)
            {
                if (gameGlobal.g_Shop.m_sendItem.m_userId[i].Equals(id))
                {
                    gameGlobal.g_Shop.m_sendItem.m_userId.RemoveAt(i);
                }
            }
        }
        // The count is reset to the list size, so after every click it matches the number of
        // selected ids.
        gameGlobal.g_Shop.m_sendItem.m_selectManCount = gameGlobal.g_Shop.m_sendItem.m_userId.Count;
        gameGlobal.g_Shop.m_sendItem.UpdateUI();
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);

    }
    public void hide()
    {
        
        // A destroyed Unity object tests false, so calling this again after the row is destroyed
        // skips Destroy.
        if (gameObject) 
		{
            Destroy(gameObject);
        
        }
    }
}
