/*
 * Shows the player's friend list as rows and handles opening a friend's details and collecting the
 * experience each friend shares. OnReceiveUpdateMessage stores the list and the player's share
 * count, then either jumps to the recommend tab on a first empty list or calls show, which
 * rebuilds every row from friendDto. Rows are named by their 1-based position, and the click
 * handlers parse that name back into a list index. GetExpOnClick keeps the row name in
 * m_selectFriend, and GetExp later uses it to mark that entry collected and rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameLogical;
using MuscClip;
using common;

public class FriendDefalt :UIParent
{
    GameObject m_bottonInformation;
    GameObject m_DefFriPrefab;
    GameObject m_DefParent;
    GameObject m_FriendNum;
    GameObject temp;
    /// <summary>
    /// Name of the row whose experience was last requested; GetExp needs GetExpOnClick to have set
    /// it.
    /// </summary>
    string m_selectFriend;

    List<FriendDto> friendDto;
    FriendDto frienddto;
    /// <summary>
    /// Count of shares already collected, read from player data and raised by GetExp; at 20 or more
    /// show disables every collect button.
    /// </summary>
    int GetExpCount;

    public FriendDefalt(Transform parent)
        : base(parent.gameObject)
    {
        // The count label sits under the parent's parent, not under this panel.
        m_FriendNum = parent.parent.FindChild("NGUIPixelFix/title/FriendNumLable/Label").gameObject;
        m_DefParent = parent.FindChild("NGUIPixelFix/FriendData/Panel/FriendItems").gameObject;
        if (gameGlobal.g_FriendUI != null)
        {
            m_DefFriPrefab = gameGlobal.g_FriendUI.m_objList["DefItem"] as GameObject;
        }
        // Climbs three levels above the label's object to turn on the child named Button there.
        m_FriendNum.transform.parent.parent.parent.FindChild("Button").gameObject.SetActive(true);        
    }
    public void OnReceiveUpdateMessage(List<FriendDto> fDto)
    {
        friendDto = fDto;
        GetExpCount = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.shareExpCount;
        // Only a first empty list jumps to the recommend tab; once isFirst is cleared, an empty
        // list falls through to show, which builds no rows.
        if (fDto.Count == 0 & FriendUI.isFirst)
        {
            gameGlobal.g_FriendUI.RecommendOnClick(gameGlobal.g_FriendUI.transform.FindChild("NGUIPixelFix/Button/Recommend").gameObject);
            FriendUI.isFirst = false;
        }
        else
        show();
    
    }
    public override void show()
    {
        gameGlobal.g_FriendUI.Switch();
        GameObject oldItem;
        int count = m_DefParent.transform.childCount;
        if (count !=0)
        {
            for (int i = 0; i < count; i++)
            {
                // Takes child 0 each time because detaching shifts the others down; count is read
                // once before the loop.
                oldItem = m_DefParent.transform.GetChild(0).gameObject;
                oldItem.transform.parent = null;
                GameObject.Destroy(oldItem);
            }

        }
        // friendDto must already be set by OnReceiveUpdateMessage, since its Count is read here.
        for (int i = 1;i <= friendDto.Count;i++ )
        {
            
            
            temp = NGUITools.AddChild(m_DefParent, m_DefFriPrefab);
            temp.transform.FindChild("Name").GetComponent<UILabel>().text = friendDto[i - 1].friendName;
            temp.transform.FindChild("Level").GetComponent<UILabel>().text = friendDto[i - 1].friendLv.ToString();
            temp.transform.FindChild("Rate").GetComponent<UILabel>().text = friendDto[i - 1].winRate.ToString() + "%";
            temp.transform.FindChild("Rangking").GetComponent<UILabel>().text = friendDto[i - 1].rank.ToString();
            temp.transform.FindChild("Exp").GetComponent<UILabel>().text = friendDto[i - 1].shareExp.ToString();

            // Same id rewrite as the request list: every "11" in the decimal text becomes "51",
            // e.g. 1121 becomes 5121, and that id picks the resource entry.
            int id = int.Parse(friendDto[i - 1].friendImage.ToString().Replace("11", "51"));
           
            ResourceMoudleData data1 = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(id, CsvType.CSV_TYPE_RESOUCE);
            UIAtlas tempatlas = null;
            string tempstring = string.Empty;

            if (data1.name == "None")
            {
                if (data1.headPath == "MonsterIconPre")//怪物头像
                {
                    gameGlobal.g_IconData.GetData(IconType.RoundHead, friendDto[i-1].friendImage, out tempatlas, out tempstring);
                }
                else if (data1.headPath == "ItemIconPre")//道具头像
                {
                    gameGlobal.g_IconData.GetData(IconType.RoundHead, friendDto[i - 1].friendImage, out tempatlas, out tempstring);
                }
            }
            else
            {
                gameGlobal.g_IconData.GetData(IconType.RoundHead, id, out tempatlas, out tempstring);
                //玩家头像
            }
            temp.transform.FindChild("Icon").GetComponent<UISprite>().atlas = tempatlas;
            temp.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = tempstring;
            // A collected or empty share greys the button, disables its collider and shows 0,
            // while an uncollected positive share enables it; an isGet other than 0 or 1 with a
            // positive share keeps the prefab's own state.
            if (friendDto[i - 1].isGet == 1 || friendDto[i-1].shareExp <= 0)
            {
                temp.transform.FindChild("GetExp/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
                temp.transform.FindChild("GetExp").GetComponent<BoxCollider>().enabled = false;
                temp.transform.FindChild("Exp").GetComponent<UILabel>().text = "0";
            }
            else if (friendDto[i - 1].isGet == 0 && friendDto[i - 1].shareExp > 0)
            {
                temp.transform.FindChild("GetExp/Background").GetComponent<UISprite>().spriteName = "UI_anniu_023";
                temp.transform.FindChild("GetExp").GetComponent<BoxCollider>().enabled = true;
            }
            // Runs after the per-friend check so a full share count overrides it, e.g. with 20
            // collected every button is off even where isGet is 0.
            if (GetExpCount >= 20)
            {
                temp.transform.FindChild("GetExp/Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
                temp.transform.FindChild("GetExp").GetComponent<BoxCollider>().enabled = false;
            }
            // The row root itself opens details, so go.name there is the row index; the GetExp
            // handler instead reads its parent's name.
            UIEventListener.Get(temp.gameObject).onClick += new UIEventListener.VoidDelegate(ImfOnClick);
            UIEventListener.Get(temp.transform.FindChild("GetExp").gameObject).onClick += new UIEventListener.VoidDelegate(GetExpOnClick);
            temp.name = i.ToString();
            // Rows are 120 units apart downward, e.g. row 4 sits at y = -360.
            temp.transform.localPosition = new Vector3(0f, -120 * (i - 1), 0f);
        }
        base.show();
    }
    public void ImfOnClick(GameObject go)
    {
        FriendUI.FriendUISelect = "Information";
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("id", friendDto[int.Parse(go.name) - 1].friendId);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.SHOW_PLAYER_INFO, dict);
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    public void GetExpOnClick(GameObject go)
    {
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("friendId", friendDto[int.Parse(go.transform.parent.name) - 1].friendId);

        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.FRIEND_GET_EXP, dict);
        m_selectFriend = go.transform.parent.name;
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    public void GetExp()
    {
        // These direct edits are replaced by the show call below, which rebuilds the row from the
        // updated entry and, since isGet is then 1, gives it the greyed sprite.
        m_DefParent.transform.FindChild(m_selectFriend).FindChild("GetExp/Background").GetComponent<UISprite>().spriteName = "UI_anniu_015";
        m_DefParent.transform.FindChild(m_selectFriend).FindChild("GetExp").GetComponent<BoxCollider>().enabled = false;
        m_DefParent.transform.FindChild(m_selectFriend).FindChild("Exp").GetComponent<UILabel>().text = "0";

        // Changing the entry itself keeps the collected state across later rebuilds from
        // friendDto.
        friendDto[int.Parse(m_selectFriend) - 1].shareExp = 0;
        friendDto[int.Parse(m_selectFriend) - 1].isGet = 1;
        GetExpCount++;
        show();
        
    }
    public void FriendNum(int friendcount,int friendmax)
    {
        // Writes count over max, e.g. 12 and 50 give "12/50".
        m_FriendNum.GetComponent<UILabel>().text = friendcount.ToString() + "/" + friendmax.ToString();
    }
}
