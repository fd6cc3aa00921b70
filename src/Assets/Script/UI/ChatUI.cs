/*
 * Drives a chat window built on NGUI, with world, private, broadcast and system channels. Init
 * finds the child widgets by path, wires click handlers and opens the world channel. show then
 * reloads either the private or the world history, depending on the page the player came from.
 * Incoming messages enter through ReceiveMsg, which routes them by type to RecWorldMsg. That
 * method records each message in the shared lists on GameDataCenter's m_chatData and clones the
 * hidden template row only when the message belongs to the visible channel. Switching channels
 * rebuilds the table from those stored lists, and rendered text is scanned for expression markers
 * and item or pet links.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GameLogical;
using MGResouce;
using MuscClip;



public class ChatUI : UIBass 
{
    /// <summary>
    /// Channel currently shown. RecWorldMsg compares incoming message types against it to decide
    /// whether to draw a row or only store the message and light a notice marker.
    /// </summary>
    public ChatChanelType m_chatChanelType;
    public UILabel m_sendMessageLabel;        // find npc 
    public UILabel m_chatLabel; 
    private UIInput m_inputLabel;
    private Transform m_chatListTable;
    private Transform m_chatListItem;
    /// <summary>
    /// Both broadcast items are looked up and hidden in Init. They are not drawn into anywhere in
    /// this class except through BroadCast when a caller passes one in.
    /// </summary>
    public Transform m_broadcastItem1;
    public Transform m_broadcastItem2;
    /// <summary>
    /// Notice markers on the world and private tabs. They are switched on when a message arrives
    /// for a channel that is not being viewed, and switched off when that channel's list is loaded.
    /// </summary>
    public Transform notice_world;
    public Transform notice_private;
    private Transform ExprePanel;
    private Transform infoPanel;
    private Transform Viewcamera;
    private string sendMsg;
    /// <summary>
    /// Toggle of the last channel that was really selected. The society tab uses it to restore the
    /// previous check mark, so it must already be set; Init ensures this by selecting the world tab
    /// before any click can arrive.
    /// </summary>
    private GameObject curCheckedBox;

    public void LoadObject()
    {
        Init();
    }

    public void Init()
    {
		// Clicking the window background closes the info and expression panels rather than going
		// through OnClick.
		Transform background = transform.FindChild("background/background");		
		UIEventListener.Get(background.gameObject).onClick += DestroyInfoPanel;
		
        Transform privateMemu = transform.FindChild("ChanelPanel/privateMemu");
        UIEventListener.Get(privateMemu.gameObject).onClick += ChanelOnClick;
        Transform societyMemu = transform.FindChild("ChanelPanel/societyMemu");
        UIEventListener.Get(societyMemu.gameObject).onClick += ChanelOnClick;
        Transform WorldMemu = transform.FindChild("ChanelPanel/WorldMemu");
        UIEventListener.Get(WorldMemu.gameObject).onClick += ChanelOnClick;
		Transform addGoodBtn = transform.FindChild("SendPanel/AddButton");
		UIEventListener.Get(addGoodBtn.gameObject).onClick += AddGoodClick;
        // The notice markers are children of the tab buttons and start hidden until a message
        // arrives for another channel.
        notice_world = transform.FindChild("ChanelPanel/WorldMemu/notice");
        notice_private = transform.FindChild("ChanelPanel/privateMemu/notice");
        notice_private.gameObject.SetActive(false);
        notice_world.gameObject.SetActive(false);
        ExprePanel = transform.FindChild("View Root/Camera/ExprePanel");
        Viewcamera = transform.FindChild("View Root/Camera");
        m_inputLabel = transform.FindChild("SendPanel/Input").GetComponent<UIInput>();
        Transform sonaMemu = transform.FindChild("ChanelPanel/sona");
        UIEventListener.Get(sonaMemu.gameObject).onClick += ChanelOnClick;
        m_broadcastItem1 = transform.FindChild("broadcastPanel/broadItem1");
        m_broadcastItem2 = transform.FindChild("broadcastPanel/broadItem2");
        infoPanel = transform.FindChild("View Root/Camera/infoPanel");
        m_broadcastItem1.gameObject.SetActive(false);
        m_broadcastItem2.gameObject.SetActive(false);
        infoPanel.gameObject.SetActive(false);
        Transform sendButton = transform.FindChild("SendPanel/SendButton");
        UIEventListener.Get(sendButton.gameObject).onClick += OnClick;
        Transform closeButton = transform.FindChild("CloseButton");
        UIEventListener.Get(closeButton.gameObject).onClick += OnClick;
        Transform expressBtn = transform.FindChild("SendPanel/expressBtn");
        UIEventListener.Get(expressBtn.gameObject).onClick += OnClick;

        // ClampContent keeps typed text inside the input label's bounds instead of letting it
        // grow.
        m_sendMessageLabel = transform.FindChild("SendPanel/Input/Label").GetComponent("UILabel") as UILabel;
        m_sendMessageLabel.overflowMethod = UILabel.Overflow.ClampContent;
        m_chatListTable = transform.FindChild("View Root/Panel/table");
        // The first row under the table is used as a template: every chat line is a clone of it,
        // and LoadMsgList hides it after rebuilding.
        m_chatListItem = m_chatListTable.FindChild("item");
        // Selecting the world tab here sets m_chatChanelType and curCheckedBox before show runs,
        // so later society clicks have a toggle to fall back to.
        ChanelOnClick(WorldMemu.gameObject);

        // Registers ExpressInput on the "creature" child of every expression slot except the last
        // child of the panel. The parent slot's name later serves as the expression code.
        for (int i = 0; i < ExprePanel.GetChildCount() - 1;i++ )
        {
            UIEventListener.Get(ExprePanel.GetChild(i).FindChild("creature").gameObject).onClick += ExpressInput;
        }
        ExprePanel.gameObject.SetActive(false);
        show();
    }

    /// <summary>
    /// Handles taps on the channel tabs. Each supported tab sets the current channel, rebuilds the
    /// message table from stored history and records itself as the checked toggle.
    /// </summary>
    public void ChanelOnClick(GameObject ob)
    {
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);
        // The society channel is not selectable. The tap is undone by unchecking this tab, making
        // its check sprite fully transparent and re-checking the previously selected tab, then a
        // tip string is shown.
        if (ob.name.Equals("societyMemu"))
        {
            ob.GetComponent<UIToggle>().isChecked = false;
            ob.GetComponent<UIToggle>().checkSprite.color = new Color(1, 1, 1, 0);
            curCheckedBox.GetComponent<UIToggle>().isChecked = true;
            curCheckedBox.GetComponent<UIToggle>().checkSprite.color = new Color(1, 1, 1, 1);
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(305));
            return;
        }
        switch (ob.name)
        {
            case "privateMemu":
                m_chatChanelType = ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE;
                LoadMsgList(ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE);
                // The world toggle is unchecked explicitly so only the private tab appears
                // selected.
                transform.FindChild("ChanelPanel/WorldMemu").GetComponent<UIToggle>().isChecked = false;
                ob.GetComponent<UIToggle>().isChecked = true;
                curCheckedBox = ob;
                break;
            case "societyMemu":
                m_chatChanelType = ChatChanelType.CHAT_CHANEL_TYPE_SOCIETY;
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(305));
                ob.GetComponent<UIToggle>().isChecked = false;
                curCheckedBox.GetComponent<UIToggle>().isChecked = true;
                break;
            case "WorldMemu":
                // The view camera is reset to the same fixed local position for world and
                // broadcast, so the list starts from its top area after a switch.
                Viewcamera.localPosition = new Vector3(-8551.86f, -150, 0);
                m_chatChanelType = ChatChanelType.CHAT_CHANEL_TYPE_WORLD;
                LoadMsgList(ChatChanelType.CHAT_CHANEL_TYPE_WORLD);
                ob.GetComponent<UIToggle>().isChecked = true;
                curCheckedBox = ob;
                break;
            case "sona":
                Viewcamera.localPosition = new Vector3(-8551.86f, -150, 0);
                m_chatChanelType = ChatChanelType.CHAT_CHANEL_TYPE_SONA;
                LoadMsgList(ChatChanelType.CHAT_CHANEL_TYPE_SONA);
                curCheckedBox = ob;
                break;
        }
    }

    void OnClick(GameObject ob)
    {
        // Dispatches by the clicked object's name, so the child names found in Init must stay
        // "SendButton", "CloseButton" and "expressBtn".
        switch (ob.name)
        {
            case "SendButton":
                AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
                gameGlobal.ClickEffect(ob);
                SendChatMessage();
                break;
            case "CloseButton":
                AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
                gameGlobal.ClickEffect(ob);
                hide();
                // After closing, control returns to where the chat was opened from. Coming from
                // the friend page re-activates the other player's object if one exists; otherwise
                // isshowManu is set on the global state.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.lastPage == Last_Page.Friend)
                {
                    if (gameGlobal.g_OtherPlayer != null)
                    {
                        gameGlobal.g_OtherPlayer.gameObject.SetActive(true);
                    }
                }
                else
                {
                    gameGlobal.isshowManu = true;
                }
                break;

            case "background":
                if (NGUITools.GetActive(infoPanel.gameObject))
                {
                    infoPanel.gameObject.SetActive(false);
                }
                break;
            case "expressBtn":
                AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
                gameGlobal.ClickEffect(ob);
                // The expression button toggles the picker panel open or closed based on its
                // current active state.
                if (ExprePanel.gameObject.activeSelf)
                {
                    ShowExpression(false);
                }
                else
                {
                    ShowExpression(true);
                }
                break;
        }
    }

    /// <summary>
    /// Shared close handler for the background and for every chat row. It hides whichever of the
    /// info panel and expression picker is open.
    /// </summary>
    public void DestroyInfoPanel(GameObject go)
    {
        if (NGUITools.GetActive(infoPanel.gameObject))
        {
            infoPanel.gameObject.SetActive(false);
        }
        if (ExprePanel.gameObject.activeSelf)
        {
            ShowExpression(false);
        }
    }

    /// <summary>
    /// Entry point for messages pushed in from outside. The numeric type is matched against the
    /// channel enum. Society messages are passed on as private, and unknown types are dropped.
    /// </summary>
    public void ReceiveMsg(ChatDto msg)
    {
        switch (msg.type)
        {
            case (int)ChatChanelType.CHAT_CHANEL_TYPE_WORLD:
                RecWorldMsg(msg, ChatChanelType.CHAT_CHANEL_TYPE_WORLD, true);
                break;
            case (int)ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE:
                RecWorldMsg(msg, ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE, true);
                break;
            case (int)ChatChanelType.CHAT_CHANEL_TYPE_SOCIETY:
                RecWorldMsg(msg, ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE, true);
                break;
            // A broadcast is stored and drawn like other messages. It is also forwarded to the
            // main UI and the fight scene UI whenever those globals exist.
            case (int)ChatChanelType.CHAT_CHANEL_TYPE_SONA:
                RecWorldMsg(msg, ChatChanelType.CHAT_CHANEL_TYPE_SONA, true);
                if (gameGlobal.g_mainUI != null)
                {
                    gameGlobal.g_mainUI.AddBroadCast();
                }
                if (gameGlobal.g_fightSceneUI!=null)
                {
                    gameGlobal.g_fightSceneUI.AddBroadCast(msg);
                }
                RecBroadCast(msg);
                break;
            case (int)ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM:
                RecWorldMsg(msg, ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM, true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rebuilds the visible table for one channel from the stored history. World and system share
    /// the world notice marker, and every other type clears the private marker.
    /// </summary>
    void LoadMsgList(ChatChanelType type)
    {        
        if (type == ChatChanelType.CHAT_CHANEL_TYPE_WORLD || type == ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM)
        {
            notice_world.gameObject.SetActive(false);
        }
        else
        {
            notice_private.gameObject.SetActive(false);
        }
        // Existing rows are cleared before rebuilding; the template row is passed along with the
        // table.
        CommonFunction.DestorChildren(m_chatListTable, m_chatListItem);
        if (gameGlobal.g_petPanel!=null)
        {
            gameGlobal.g_petPanel.Hide();
        }
        List<ChatDto> list = null;
        if (ChatChanelType.CHAT_CHANEL_TYPE_WORLD == type)
        {
            list = AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList;
        }
        else if (ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE == type)
        {
            list = AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList;
        }
        else if (type == ChatChanelType.CHAT_CHANEL_TYPE_SONA)
        {
            list = AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_broadCastList;

        }
        else
        {
            // Channels with no stored list, such as society or system, show an empty table.
            list = new List<ChatDto>();
        }
        for (int i = 0; i < list.Count; i++)
        {
            // History is replayed with isAddList false so nothing is appended to the lists again.
            // Each entry is drawn with its own stored type, so a system message kept in the world
            // list still renders in system style.
            RecWorldMsg(list[i], (ChatChanelType)list[i].type, false);
        }
        m_chatListItem.gameObject.SetActive(false);
        m_chatListTable.GetComponent<UITable>().repositionNow = true;
        
    }

    /// <summary>
    /// Draws one message as a cloned row, returning it or null when nothing is drawn. With
    /// isAddList true it also stores the message. Each list is trimmed only when it holds more than
    /// 16 entries, then appended to: with 17 stored, one is removed and one added, leaving 17. With
    /// 16 stored, nothing is removed and the count becomes 17, so a list settles at 17 entries.
    /// </summary>
    GameObject RecWorldMsg(ChatDto msg, ChatChanelType type,bool isAddList)
    {
        // Starting local position for the first widget on a row. Each later widget is shifted
        // right by the width of the one before it.
        Vector3 firstPos = new Vector3(-317.7f, 85, 0);

        // A new message for a channel that is not being viewed is only stored and its tab's notice
        // marker lit. World, system and broadcast messages all go to the world list.
        if (m_chatChanelType != type && isAddList)
        {
            switch (type)
            {
                case ChatChanelType.CHAT_CHANEL_TYPE_WORLD:
                case ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM:
                case ChatChanelType.CHAT_CHANEL_TYPE_SONA:
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Count > 16)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.RemoveAt(0);
                    }
                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Add(msg);
                    if (notice_world != null)
                    {
                        notice_world.gameObject.SetActive(true);
                    }
                    break;
                case ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE:
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.Count > 16)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.RemoveAt(0);
                    }
                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.Add(msg);
                    notice_private.gameObject.SetActive(true);
                    break;
            }

            // System and broadcast messages still get drawn while the world channel is open, and
            // the world marker they just lit is turned off again. Every other off-channel message
            // stops here with null.
            if ((type == ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM && m_chatChanelType == ChatChanelType.CHAT_CHANEL_TYPE_WORLD) || (type == ChatChanelType.CHAT_CHANEL_TYPE_SONA && m_chatChanelType == ChatChanelType.CHAT_CHANEL_TYPE_WORLD))
            {
                if (notice_world != null)
                {
                    notice_world.gameObject.SetActive(false);
                }
            }
            else
            {
                return null;
            }
        }
        // Broadcast rows are stored in the broadcast list, and also in the world list when the
        // broadcast channel is the one being viewed. The row is drawn by RefreshBroad instead of
        // the normal layout.
        if (type == ChatChanelType.CHAT_CHANEL_TYPE_SONA)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_broadCastList.Count > 16)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_broadCastList.RemoveAt(0);
            }
            if (isAddList)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_broadCastList.Add(msg);
            }
            if (m_chatChanelType == ChatChanelType.CHAT_CHANEL_TYPE_SONA)
            {
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Count > 16)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.RemoveAt(0);
                }
                if (isAddList)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Add(msg);
                }
            }
            // With the window inactive, the message is stored but no row is cloned, and null is
            // returned.
            if (!gameObject.activeSelf)
            {
                return null;
            }
            GameObject newitem = Object.Instantiate(m_chatListItem.gameObject) as GameObject; ;
            newitem.transform.parent = m_chatListTable;
            newitem.transform.localScale = Vector3.one;
            newitem.name = "1";
            newitem.gameObject.SetActive(true);

            RefreshBroad(newitem.transform, msg);
            newitem.SetActive(true);
            newitem.transform.position = Vector3.zero;
            m_chatListTable.GetComponent<UITable>().repositionNow = true;
            if (!isAddList)
            {
                return newitem;
            }
            return newitem;
        }

        GameObject newly = Object.Instantiate(m_chatListItem.gameObject) as GameObject; ;
        newly.transform.parent = m_chatListTable;
        newly.transform.localScale = Vector3.one;
        newly.name = "1";
        // Replaces, rather than adds to, the template's click handler, so tapping any row closes
        // the info and expression panels.
        UIEventListener.Get(newly).onClick = DestroyInfoPanel;
        
        UILabel typeLabel = (newly.transform.FindChild("type").GetComponent<UILabel>());
        if (type == ChatChanelType.CHAT_CHANEL_TYPE_WORLD)
        {
            // The channel prefix uses NGUI's "[rrggbb]" color tag followed by a localized channel
            // name.
            typeLabel.text = "[0000ff]" + gameGlobal.GetStr(83);            
        }
        else if (type == ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE)
        {
            typeLabel.text = "[9900ff]" + gameGlobal.GetStr(84);
        }
        else if (type == ChatChanelType.CHAT_CHANEL_TYPE_SYSTEM)
        {
            // System rows show only the prefix and the content, with the name bubble hidden. The
            // content label is placed right after the prefix by adding the prefix label's width to
            // firstPos.
            typeLabel.text = "[ff6600]" + gameGlobal.GetStr(88) + ":";

            firstPos += new Vector3(typeLabel.width, 0, 0);

            UILabel systemLabel = (newly.transform.FindChild("chatMsg").GetComponent<UILabel>());
            systemLabel.transform.localPosition = firstPos;
            newly.transform.FindChild("Button/Background").gameObject.SetActive(false);
            systemLabel.text = "" + msg.content;
            newly.SetActive(true);

            newly.transform.position = Vector3.zero;
            m_chatListTable.GetComponent<UITable>().repositionNow = true;
            RecBroadCast(msg);
            // A system row is stored in the world list only when it is new and the current channel
            // is also system. Otherwise the drawn row is returned without storing it.
            if (!isAddList || m_chatChanelType != type)
            {
                return newly;
            }
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Count > 16)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.RemoveAt(0);
            }
            AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Add(msg);
            return newly;            
        }
        firstPos += new Vector3(typeLabel.width, 0, 0);

        // The name bubble is hidden for normal rows. Its sprite and position are still set, and
        // senderSex 1 selects the other sprite and name color.
        UISprite bubbBack = (newly.transform.FindChild("Button/Background").GetComponent<UISprite>());
        bubbBack.gameObject.SetActive(false);
        UILabel detailLabel = (newly.transform.FindChild("detail").GetComponent<UILabel>());
        UILabel mLabel = (newly.transform.FindChild("me").GetComponent<UILabel>());
        if (msg.senderSex == 1)
        {
            bubbBack.spriteName = "UI_liaotian_007";
            if (type == ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE)
            {
                // For private messages the local player sent, a "me" label (string 85) is inserted
                // before the name. The name shown is the receiver's, so the row reads from the
                // sender's point of view.
                if (msg.senderId == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId)
                {
                    mLabel.text = gameGlobal.GetStr(85);
                    mLabel.transform.localPosition = firstPos;
                    firstPos += new Vector3(mLabel.width, 0, 0);
                    bubbBack.transform.localPosition = firstPos;
                    detailLabel.text = "[ff66ff]" + msg.receiverName;
                }
                else
                {
                    detailLabel.text = "[ff66ff]" + msg.senderName;
                    bubbBack.transform.localPosition = firstPos;
                }
            }
            else
            {
                detailLabel.text = "[ff66ff]" + msg.senderName;
                bubbBack.transform.localPosition = firstPos;
            }
        }
        else
        {
            bubbBack.spriteName = "UI_liaotian_006";
            if (type == ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE)
            {
                if (msg.senderId == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId)
                {
                    detailLabel.text = "[3399ff]" + msg.receiverName;
                    mLabel.transform.localPosition = firstPos;
                    mLabel.text = gameGlobal.GetStr(85);
                    firstPos += new Vector3(mLabel.width, 0, 0);
                    bubbBack.transform.localPosition = firstPos;
                }
                else
                {
                    detailLabel.text = "[3399ff]" + msg.senderName;
                    bubbBack.transform.localPosition = firstPos;
                }
            }
            else
            {
                detailLabel.text = "[3399ff]" + msg.senderName;
                bubbBack.transform.localPosition = firstPos;
            }
        }
        detailLabel.transform.localPosition = firstPos;
        // Forces the label to update immediately so its width reflects the new name before it is
        // used for layout.
        detailLabel.Update();
        // The colon and the dark-red color tag for the content are appended unless this is a
        // private message with no receiverId.
        if (type != ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE || msg.receiverId != null)
        {
            detailLabel.text += ":[810000]";
        }
        
        // The content starts after the name label. Private messages from someone else get string
        // 87 inserted between name and content.
        firstPos += new Vector3(detailLabel.width,0,0);
        if (type == ChatChanelType.CHAT_CHANEL_TYPE_PRIVATE && msg.senderId != AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId)
        {
            mLabel.text = gameGlobal.GetStr(87);
            mLabel.transform.localPosition = firstPos;
            firstPos += new Vector3(mLabel.width, 0, 0);
        }
		// Makes the name clickable: a button and a box collider are added to the name label, and
		// both get the sender id as their object name. NameDetai later reads that name back as the
		// player id to request.
		UIButton nameButton = detailLabel.gameObject.AddComponent<UIButton>();
		BoxCollider b = nameButton.gameObject.AddComponent<BoxCollider>();
		// The collider width comes from the byte length of the label text minus 8, the length of
		// the leading color tag. With ASCII text "[3399ff]Bob:[810000]" that is 20 − 8 = 12,
		// giving a center x of 3 and a width of 6. Non-ASCII names can count more bytes per
		// character under Encoding.Default.
		int nameLength = Encoding.Default.GetBytes(detailLabel.text).Length - 8;
        b.center = new Vector3(nameLength / 4f, b.center.y - 0.5f, -1f);
		b.size = new Vector3(nameLength / 2f, b.size.y, b.size.z);
        nameButton.name = msg.senderId;
        UIEventListener.Get(detailLabel.gameObject).onClick += NameDetai;
		
        UILabel detailLabel1 = (newly.transform.FindChild("chatMsg").GetComponent<UILabel>());
        detailLabel1.transform.localPosition = firstPos;
        detailLabel1.text = "";
        detailLabel.name = msg.senderId;
        // The raw content is put on the label first. ShowStrExpression then rewrites the label
        // text with expression icons, and ShowStrGood may replace it with an item or pet link.
        detailLabel1.text = detailLabel1.text + "" + msg.content;
        msg.content=msg.content.Replace(" ", " ");
        ShowStrExpression(detailLabel1,msg.content);
        ShowStrGood(detailLabel1, msg.content);
        UIButton newbutton=newly.transform.FindChild("Button").GetComponent<UIButton>();
        
        newly.SetActive(true);
        newly.transform.position = Vector3.zero;
        // The table is repositioned immediately, not deferred, so the new row's local y is valid
        // for the camera follow below.
        m_chatListTable.GetComponent<UITable>().Reposition();
        // Once the table holds more than 4 children, the view camera follows the newest row by
        // keeping its x and z and setting y to the row's y plus 158.
        if (m_chatListTable.GetChildCount() > 4)
        {
            Viewcamera.localPosition = new Vector3(Viewcamera.transform.localPosition.x, newly.transform.localPosition.y + 158, Viewcamera.transform.localPosition.z);
        }
        // History replays from LoadMsgList stop here, so the stored lists are not appended to
        // again.
        if (!isAddList)
        {
            return newly;
        }

        // New on-channel messages are stored after drawing: world messages go in the world list
        // and every other type in the private list, with the same trim-to-17 rule.
        if (type == ChatChanelType.CHAT_CHANEL_TYPE_WORLD)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Count > 16)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.RemoveAt(0);
            }
            AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_worldChatList.Add(msg);
        }
        else
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.Count > 16)
            {
                AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.RemoveAt(0);
            }
            AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.m_privateChatList.Add(msg);
        }
        return newly;


    }

    /// <summary>
    /// Sends the typed text on the current channel. Short expression codes typed or picked in the
    /// input are converted back to their "_000n" marker form first, which is what ShowStrExpression
    /// looks for when messages are drawn.
    /// </summary>
    void SendChatMessage()
    {
        
        string msgL =  m_sendMessageLabel.text;
        m_sendMessageLabel.pivot = UIWidget.Pivot.Left;
        msgL = ExchangeStrExpre(msgL,true);
        // Empty input shows a tip (string 2501) and sends nothing.
        if (msgL == string.Empty)
        {
            gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(2501));
            Debug.Log("msg is kong");
            return;
        }

        Dictionary<string, object> msgDic = new Dictionary<string, object>();
        msgDic.Add("type", (int)m_chatChanelType);
        msgDic.Add("content", msgL);
        // receiverId comes from the shared chat data, and the server is given it for every
        // channel, not only private.
        msgDic.Add("receiverId", AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.receiveID);
        main.SendNoReturnNetMessage(GameMessgeHandle.ChatMessageRegister.CHAT_MST_SEND, msgDic);
        ExprePanel.gameObject.SetActive(false);
        // The input label is cleared only after the message has been handed to the network call.
        m_sendMessageLabel.text = string.Empty;
        m_sendMessageLabel.pivot = UIWidget.Pivot.Left;
    }
    
    /// <summary>
    /// Click handler for a sender name. The clicked object's name holds the sender id set when the
    /// row was built; clicks on the local player's own name are ignored.
    /// </summary>
    void NameDetai(GameObject go)
    {
        if (go.name == AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.playerId)
        {
            return;
        }
        Dictionary<string, object> msgDic = new Dictionary<string, object>();
        msgDic.Add("id", go.name);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.SHOW_PLAYER_INFO, msgDic);
    }

    /// <summary>
    /// Switches to the private channel when the clicked object is named "PrivateChat", and hides
    /// the info panel in every case.
    /// </summary>
    void InfoClick(GameObject go)
    {
        if (go.name.Equals("PrivateChat"))
        {
            ChanelOnClick(transform.FindChild("ChanelPanel/privateMemu").gameObject);
        }
        infoPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// When opened from the friend page, the private tab is selected through the global g_ChatUI
    /// instance, which also loads the private history. Otherwise the world history is loaded, while
    /// the selected tab and m_chatChanelType stay unchanged.
    /// </summary>
    public override void show()
    {
        base.gameObject.SetActive(true);
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.lastPage == Last_Page.Friend)
        {
            ChanelOnClick(gameGlobal.g_ChatUI.transform.FindChild("ChanelPanel/privateMemu").gameObject);  
        }
        else
        {
            LoadMsgList(ChatChanelType.CHAT_CHANEL_TYPE_WORLD);
        }
    }

    public override void hide()
    {
        base.hide();
    }
  
    void RecBroadCast(ChatDto msg)
    {
    }

    /// <summary>
    /// Lays out a broadcast row left to right: the horn sprite at the start position, then 43 units
    /// later the bubble sprite, then the sender name, then the content. Each widget is shifted by
    /// the width of the one before it. The channel-type label is hidden for these rows.
    /// </summary>
    void RefreshBroad(Transform broadcastItem, ChatDto chat)
    {
        Vector3 firstPos = new Vector3(-317.7f, 85, 0);
        broadcastItem.FindChild("type").gameObject.SetActive(false);
        UISprite hornSprite = broadcastItem.FindChild("naba").GetComponent<UISprite>();
        hornSprite.gameObject.SetActive(true);
        hornSprite.transform.localPosition = firstPos;
        firstPos += new Vector3(43, 0, 0);
        UILabel detailLabel = broadcastItem.FindChild("detail").GetComponent<UILabel>();
        if (chat.senderSex == 1)
        {
            UISprite bubbBack = broadcastItem.FindChild("Button/Background").GetComponent<UISprite>();
            bubbBack.spriteName = "UI_liaotian_007";
            bubbBack.transform.localPosition = firstPos;
            firstPos += new Vector3(bubbBack.width, 0, 0);
            detailLabel.text = "[3399ff]" + chat.senderName;
            detailLabel.transform.localPosition = firstPos;
            firstPos += new Vector3(detailLabel.width, 0, 0);
        }
        else
        {
            UISprite bubbBack = broadcastItem.FindChild("Button/Background").GetComponent<UISprite>();
            bubbBack.spriteName = "UI_liaotian_006";
            bubbBack.transform.localPosition = firstPos;
            firstPos += new Vector3(bubbBack.width, 0, 0);
            detailLabel.text = "[ff66ff]" + chat.senderName;
            detailLabel.transform.localPosition = firstPos;
            firstPos += new Vector3(detailLabel.width, 0, 0);
        }
        
        UILabel detailLabel1 = broadcastItem.FindChild("chatMsg").GetComponent<UILabel>();
        // Spaces in the content are doubled before expression and link parsing; the stored message
        // itself is left unchanged.
        string content = chat.content.Replace(" ","  ");
        ShowStrExpression(detailLabel1, content);
        ShowStrGood(detailLabel1, content);
        detailLabel1.transform.localPosition = firstPos;
    }


    /// <summary>
    /// Only msg and item are used: the given item is refreshed as a broadcast row in place.
    /// </summary>
    public void BroadCast(ChatDto msg, Transform parent, Vector3 pos, Vector3 local,Transform item)
    {
        GameObject gameo =  item.gameObject;
        RefreshBroad(gameo.transform, msg);
    }

    void DestroyObj(GameObject obj)
    {
        Object.Destroy(obj);
    }

    /// <summary>
    /// Runs every frame and hands this window to the global ExitToMainPage check.
    /// </summary>
    public void Update()
    {
        gameGlobal.ExitToMainPage(this);
   }

    /// <summary>
    /// Hides the chat window and loads the "AddGoodPanel" UI from a bundle without a mask, with
    /// gameGlobal.ShowAddGoodPanel as its callback.
    /// </summary>
    void AddGoodClick(GameObject go)
    {
        AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
        gameObject.SetActive(false);
		LoadUIData tmpData = new LoadUIData("AddGoodPanel", "AddGoodPanel", "AddGoodPanel", gameGlobal.ShowAddGoodPanel);
		tmpData.isMask = false;
		BundleMgr.Instance.LoadUI(tmpData);
    }

    void ShowExpression(bool isShow)
    {
        if (isShow)
        {
            ExprePanel.gameObject.SetActive(true);
        }
        else
        {
            ExprePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Inserts an expression into the input. The tapped icon's parent name is the "_000n" code,
    /// converted to its short "/xx" form. It is appended to the input's label, and the input's
    /// mValue is synced so both hold the same text.
    /// </summary>
    void ExpressInput(GameObject go)
    {
        UILabel label = m_inputLabel.transform.FindChild("Label").GetComponent<UILabel>();
        string str = go.transform.parent.name;
        str = ExchangeStrExpre(str,false);
        label.text += str;
        m_inputLabel.mValue = label.text;
    }

    /// <summary>
    /// Turns "_000n" markers in str into icon objects placed beside the label, with 8 spaces in the
    /// text reserving room for each icon. For "hi_0001there", the label becomes " hi" and an icon
    /// from resource "_0001" goes 18 units past the label's width. After the spaces, the rest of
    /// the string is appended, giving " hi        there".
    /// </summary>
    void ShowStrExpression(UILabel label, string str)
    {
        Vector3 pos = label.transform.localPosition;
        int index = str.IndexOf("_000");
        if (index == -1)
        {
            label.text =  " " + str;
            // Text wider than 294 is wrapped: the label switches to growing in height and its
            // width is fixed at 294.
            if (label.width > 294)
            {
                label.overflowMethod = UILabel.Overflow.ResizeHeight;
                label.width = 294;
            }
            return;
        }
        label.text =  " ";
        while (index >= 0 )
        {           
            
            label.text = label.text + str.Substring(0, index);
            int curLine = label.lineWidth;
            pos = label.transform.localPosition;
            if (label.text != string.Empty)
            {
                // The icon is placed 18 units past the current text. If that point lies more than
                // 294 from the label's left edge, it wraps: x is reduced by 294 and then moved 10
                // right, and y drops by the label height plus 9.
                pos = pos + new Vector3(label.width + 18, 0, 0);
                float wordwidth = pos.x - label.transform.localPosition.x;
                if (wordwidth > 294)
                {
                    float f = pos.x - 294;
                    pos = new Vector3(f + 10, pos.y - label.height-9, 0);
                }
            }
            else
            {
                pos = pos + new Vector3(18, 0, 0);
            }
            label.lineWidth = curLine;

            GameObject gameo = null;
            // A marker needs 5 characters, such as "_0001", to name a resource. If fewer remain or
            // no prefab is found, the rest of the string is shown as plain text and parsing stops.
            if (index + 5 <= str.Length)
            {
                gameo = gameGlobal.g_rescoureMgr.GetGameObjectResource(str.Substring(index, 5));
            }
            if (gameo == null)
            {
                label.text = label.text + str.Substring(index);
                break;
            }
            GameObject goTag = Object.Instantiate(gameo) as GameObject;
            goTag.transform.parent = label.transform.parent;
            goTag.transform.localScale = new Vector3(1, 1, 1);
            goTag.transform.localPosition = pos;
            label.text = label.text + "        ";
            // The consumed text and marker are removed from str, so each pass searches only what
            // follows the last icon.
            str = str.Remove(0, index + 5);
            index = str.IndexOf("_000");
            if (index == -1)
            {
                label.text = label.text + str;
            }
            
        }
        if (label.width > 294)
        {
            label.overflowMethod = UILabel.Overflow.ResizeHeight;
            label.width = 294;
        }
    }

    /// <summary>
    /// Turns content starting with "/001" or "/002" into a clickable item or pet link, using the
    /// number after the prefix as the id. For "/00142", item 42 is looked up and its name is shown
    /// in the color for its quality. The label is renamed "42" so GoodClick can parse it back.
    /// Invalid ids, missing data or out-of-range colors leave the label untouched.
    /// </summary>
    void ShowStrGood(UILabel label, string str)
    {
        if (str.IndexOf("/00") ==0)
        {
            if (str.StartsWith("/001"))
            {
                str = str.Remove(0, 4);
                int itemId;
                if (!int.TryParse(str, out itemId))
                {
                    return;
                }
                GameLogical.ItemMoudleData item = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(itemId, common.CsvType.CSV_TYPE_ITEM) as GameLogical.ItemMoudleData;
                if (item == null || item.name == null || !IsColorIndex(item.quality - 1))
                {
                    return;
                }
                label.text = "  " + UICommon.colorString[item.quality - 1] + item.name;
                label.color = Color.white;
                BoxCollider b = label.gameObject.AddComponent<BoxCollider>();
                // The collider follows the item name's length in characters times the font size. A
                // 4-character name at size 20 gives width 80 and center x 40.
                b.center = new Vector3(item.name.Length * label.fontSize/2, label.fontSize*-0.5f, -2);
                b.size = new Vector3(item.name.Length * label.fontSize, label.fontSize,-1);
                label.transform.name = str;
                UIEventListener.Get(label.gameObject).onClick += GoodClick;
            }
            else if (str.StartsWith("/002"))
            {
                str = str.Remove(0, 4);
                int petId;
                if (!int.TryParse(str, out petId))
                {
                    return;
                }
                var pet = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(petId, common.CsvType.CSV_TYPE_PET) as GameLogical.PetMoudleData;
                if (pet == null || pet.name == null || !IsColorIndex(pet.grade - 1))
                {
                    return;
                }
                label.text = "  " + UICommon.colorString[pet.grade - 1] + pet.name;
                label.color = Color.white;
                BoxCollider b = label.gameObject.AddComponent<BoxCollider>();
                b.center = new Vector3(pet.name.Length * label.fontSize / 2+0.5f, -label.fontSize / 2, -2);
                b.size = new Vector3(pet.name.Length * label.fontSize+label.fontSize/2, label.fontSize, -1);
                label.transform.name = str;
                UIEventListener.Get(label.gameObject).onClick += PetClick;
            }
            
        }        
    }

    /// <summary>
    /// Guards the lookup into UICommon.colorString: quality or grade minus 1 must be a valid index.
    /// </summary>
    private bool IsColorIndex(int index)
    {
        return index >= 0 && index < Enumerable.Count(UICommon.colorString);
    }

    /// <summary>
    /// The clicked label's name was set to the pet id by ShowStrGood, and it is parsed back to open
    /// the pet tip panel.
    /// </summary>
    void PetClick(GameObject go)
    {
        var id = int.Parse(go.name);
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_PANEL, id, null);
        gameGlobal.g_tipPanelUI.show();
    }

    void GoodClick(GameObject go)
    {
        int id = int.Parse(go.name);
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, id, null);
        gameGlobal.g_tipPanelUI.show();
    }

    /// <summary>
    /// Sends an item link string as a chat message. The type value is fixed at 1 rather than the
    /// current channel, the input is cleared first, and an empty id sends nothing. Unlike
    /// SendChatMessage this uses SendNetMessage.
    /// </summary>
    public void ShowGoodString(string id)
    {
        m_inputLabel.text = string.Empty;
        string msgL = m_sendMessageLabel.text;
        m_sendMessageLabel.pivot = UIWidget.Pivot.Left;
        if (id == string.Empty)
        {
            Debug.Log("msg is kong");
            return;
        }

        Dictionary<string, object> msgDic = new Dictionary<string, object>();
        msgDic.Add("type", 1);
        msgDic.Add("content", id);
        msgDic.Add("receiverId", AppUtility.Singleton<GameDataCenter>.GetInstance().m_chatData.receiveID);
        main.SendNetMessage(GameMessgeHandle.ChatMessageRegister.CHAT_MST_SEND, msgDic);
        ExprePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps between the nine "_0001"–"_0009" expression markers and three-letter short codes.
    /// reverse false turns markers into short codes for the input box, and reverse true turns short
    /// codes back into markers before sending. For example, "hi/ax" with reverse true becomes
    /// "hi_0001".
    /// </summary>
    public string ExchangeStrExpre(string str,bool reverse)
    {
        if (!reverse)
        {
            str = str.Replace("_0001", "/ax");
            str = str.Replace("_0002", "/ba");
            str = str.Replace("_0003", "/bs");
            str = str.Replace("_0004", "/dk");
            str = str.Replace("_0005", "/fn");
            str = str.Replace("_0006", "/hs");
            str = str.Replace("_0007", "/ku");
            str = str.Replace("_0008", "/se");
            str = str.Replace("_0009", "/yw");
        }
        else
        {
            str = str.Replace("/ax", "_0001");
            str = str.Replace("/ba", "_0002");
            str = str.Replace("/bs", "_0003");
            str = str.Replace("/dk", "_0004");
            str = str.Replace("/fn", "_0005");
            str = str.Replace("/hs", "_0006");
            str = str.Replace("/ku", "_0007");
            str = str.Replace("/se", "_0008");
            str = str.Replace("/yw", "_0009");
        }
        return str;
    }
}
