/*
 * Runs a task conversation panel that steps through talk entries from the task table, showing one
 * line of text at a time between two portrait slots. InitTalkList resets the state, picks the talk
 * ids for the given ButtonState and hands the list to GetSpriteData. GetSpriteData makes one atlas
 * load request, or one direct LoadChildObj(null) call, per entry. LoadChildObj counts these
 * callbacks and, once the count matches the list size, sets up the first two speakers and opens
 * the box. Clicks then advance through the entries. Reaching the end, or pressing TiaoGuo, closes
 * the box and either sends the task id to the server (NPC_TASK) or re-activates the currently
 * selected task.
 */
using System;
using System.Collections.Generic;
using common;
using UnityEngine;
using AppUtility;
using GameLogical;
using MGResouce;
using GameLogical.GameEnitity;
using GameLogical.Guide;
using GameMessgeHandle;

/// <summary>
///Dialog框
/// </summary>
public class DialogBox : BassStruct
{
    /// <summary>
    /// Prefab that gets cloned for the dialog, taken from the level's object list under the key
    /// "DialogBox".
    /// </summary>
    public GameObject m_temp;
    GameObject m_GODialogBox;
    UILabel m_Text;
    /// <summary>
    /// Entries of the current conversation, rebuilt by InitTalkList; its Count is also the number
    /// of LoadChildObj callbacks to wait for and the point where clicking closes the box.
    /// </summary>
    List<TalkMoudleDate> m_sTalkList;
    /// <summary>
    /// Index of the entry whose text is on screen; LoadChildObj shows entry 0 and each click on the
    /// box moves it forward by one.
    /// </summary>
    int m_iIndex;

    /// <summary>
    /// Labels and icons pair by side: m_PlayerIcon (L/iconm) goes with m_NpcName (Panel), and
    /// m_NpcIcon (R/iconR) goes with m_UserName (PanelR), whatever the talker type.
    /// </summary>
    UILabel m_NpcName;
    UILabel m_UserName;
    UISprite m_NpcIcon;
    UISprite m_PlayerIcon;


    /// <summary>
    /// Atlases keyed by sprite name, which is also the bundle pack name; SetSpriteName indexes it
    /// directly, so a name must be loaded here before it is assigned.
    /// </summary>
    Dictionary<string, UIAtlas> m_IconData;

    /// <summary>
    /// Decides what closing the dialog does: NPC_TASK sends a network message, any other state
    /// re-activates the selected task.
    /// </summary>
    ButtonState m_buttonState;

    string m_taskid;

    /// <summary>
    /// Number of LoadChildObj calls since the last InitTalkList, loaded or not.
    /// </summary>
    int loadnum;

    /// <summary>
    /// Builds the dialog under parent at a fixed local position, caches its child widgets and
    /// leaves it hidden until a talk list has finished loading.
    /// </summary>
    public DialogBox(GameObject parent)
    {
        if (m_temp == null)
        {
            m_temp = gameGlobal.g_LevelPoints.m_objList["DialogBox"] as GameObject;
        }
        m_IconData = new Dictionary<string, UIAtlas>(); ;

        m_GODialogBox = NGUITools.AddChild(parent, m_temp);
        m_GODialogBox.transform.localPosition = new Vector3(485, 63, -3.5f);
        // OnClick tells the box apart from the skip button by this name, so renaming it breaks
        // advancing.
        m_GODialogBox.name = "DialogBox";

        m_Text = m_GODialogBox.transform.FindChild("Text").GetComponent<UILabel>();
        m_NpcName = m_GODialogBox.transform.FindChild("Panel/NpcName").GetComponent<UILabel>();
        m_UserName = m_GODialogBox.transform.FindChild("PanelR/NpcName").GetComponent<UILabel>();
        m_PlayerIcon = m_GODialogBox.transform.FindChild("L/iconm").GetComponent<UISprite>();
        m_NpcIcon = m_GODialogBox.transform.FindChild("R/iconR").GetComponent<UISprite>();
        m_sTalkList = new List<TalkMoudleDate>();

        // The box and its TiaoGuo child share one handler; clicks on the box advance, and clicks
        // on TiaoGuo skip to the end.
        UIEventListener.Get(m_GODialogBox).onClick += OnClick;
        UIEventListener.Get(m_GODialogBox.transform.FindChild("TiaoGuo").gameObject).onClick += OnClick;
        m_GODialogBox.SetActive(false);
    }

    /// <summary>
    /// Shows or hides the dialog together with the bottom panel and achievement tips, which are
    /// hidden while it is open and restored when it closes.
    /// </summary>
    public void SetActive(bool active)
    {
        // A nonzero IsShowDiagbox swallows this one call and only clears the flag, so the next
        // show or hide goes through normally.
        if (Singleton<GameDataCenter>.GetInstance().IsShowDiagbox == 0)
        {
            if (active)
            {

                if (gameGlobal.g_AchieveTips != null)
                {
                    gameGlobal.g_AchieveTips.hide();
                }
                gameGlobal.g_LevelPoints.gameObject.transform.FindChild("BotPanel").gameObject.SetActive(false);
            }
            else
            {
                gameGlobal.gAchieveTips();
                gameGlobal.g_LevelPoints.gameObject.transform.FindChild("BotPanel").gameObject.SetActive(true);
            }

            m_GODialogBox.SetActive(active);
        }
        else
        {
            Singleton<GameDataCenter>.GetInstance().IsShowDiagbox = 0;
        }
    }

    /// <summary>
    /// Advances the conversation by one entry or skips it, and runs the closing action once the end
    /// is reached.
    /// </summary>
    public void OnClick(GameObject go)
    {
        if (go.name.Equals("DialogBox"))
        {
            // Incremented before use because entry 0 was already shown by LoadChildObj.
            m_iIndex++;

            if (m_iIndex < m_sTalkList.Count)
            {
                if (m_sTalkList.Count != 0)
                {
                    m_Text.text = m_sTalkList[m_iIndex].talkString;
                }

                if (m_sTalkList.Count > 0)
                {
                    // The portrait for the entry after the current one is set ahead of time. With
                    // 3 entries, the first click shows entry 1 and loads entry 2's portrait, and
                    // the second click shows entry 2 with no look-ahead.
                    int tempIndex = m_iIndex + 1;
                    if (tempIndex < m_sTalkList.Count)
                    {
                        if (m_sTalkList[tempIndex].talkerType == (int)TalkerTypeConst.TALKER_TYPE_NPC)
                        {
                            // The head sprite name comes from the resource table row for npcResId.
                            ResourceMoudleData rsData = Singleton<fileMgr>.GetInstance().GetData(m_sTalkList[tempIndex].npcResId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;

                            // A headIcon of LEFT writes into m_NpcIcon and m_UserName; any other
                            // value writes into m_PlayerIcon and m_NpcName.
                            if (m_sTalkList[tempIndex].headIcon == (int)HeadIconConst.LEFT)
                            {
                                SetSpriteName(m_NpcIcon, rsData.headName);
                                m_UserName.text = m_sTalkList[tempIndex].npcName;
                            }
                            else
                            {
                                SetSpriteName(m_PlayerIcon, rsData.headName);
                                m_NpcName.text = m_sTalkList[tempIndex].npcName;
                            }
                        }
                        else if (m_sTalkList[tempIndex].talkerType == (int)TalkerTypeConst.TALKER_TYPE_PLAYER)
                        {
                            if (m_sTalkList[tempIndex].headIcon == (int)HeadIconConst.LEFT)
                            {
                                ShowPlayer(m_NpcIcon);

                                m_UserName.text = (Singleton<GameDataCenter>.GetInstance().playerData.name);
                            }
                            else
                            {
                                ShowPlayer(m_PlayerIcon);

                                m_NpcName.text = (Singleton<GameDataCenter>.GetInstance().playerData.name);
                            }
                        }
                    }
                }

                // Highlights the speaker of the current entry by dimming the other slot according
                // to the index parity.
                ShowActiveIcon(m_iIndex);

            }

            // True once every entry has been clicked through; with 3 entries the third click makes
            // the index 3 and closes the box.
            if (m_sTalkList.Count <= m_iIndex)
            {
                // For an NPC fight task the server is told the task id before hiding, and the
                // guide is notified after.
                if (m_buttonState == ButtonState.NPC_TASK)
                {
                    Dictionary<string, object> sendParams = new Dictionary<string, object>();
                    sendParams.Add("taskId", m_taskid);
                    main.SendNetMessage(LevelMessageRegister.TASK_FIGHT_TASK_NPC, sendParams);
                    SetActive(false);
                    if (NewPlayerGuide.isGuide)
                    {
                        GuideCheckMessage message = new GuideCheckMessage();
                        NewPlayerGuide.GetInstance().OnMessage(message);
                    }
                }
                else
                {
                    // In the other states the guide is notified first; then the box closes and the
                    // selected task panel comes back.
                    if (NewPlayerGuide.isGuide)
                    {
                        GuideCheckMessage message = new GuideCheckMessage();
                        NewPlayerGuide.GetInstance().OnMessage(message);
                    }
                    SetActive(false);
                    Singleton<GameDataCenter>.GetInstance().task.m_CurSelectTask.SetActive(true);
                }
            }
            else
            {
                // Re-applied on every step, so the bottom panel stays hidden, subject to the
                // IsShowDiagbox gate.
                SetActive(true);
            }
        }
        else if (go.name.Equals("TiaoGuo"))
        {

            // Skip takes the same end actions without showing the remaining entries, except that
            // the non-NPC branch calls NewPlayerGuide.CheckGuide instead of sending a
            // GuideCheckMessage.
            if (m_buttonState == ButtonState.NPC_TASK)
            {
                Dictionary<string, object> sendParams = new Dictionary<string, object>();
                sendParams.Add("taskId", m_taskid);
                main.SendNetMessage(LevelMessageRegister.TASK_FIGHT_TASK_NPC, sendParams);
                SetActive(false);
                if (NewPlayerGuide.isGuide)
                {
                    GuideCheckMessage message = new GuideCheckMessage();
                    NewPlayerGuide.GetInstance().OnMessage(message);
                }
            }
            else
            {
                if (NewPlayerGuide.isGuide)
                {
                    NewPlayerGuide.CheckGuide();
                }
                SetActive(false);
                Singleton<GameDataCenter>.GetInstance().task.m_CurSelectTask.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each entry produces exactly one LoadChildObj call, either through a bundle load or directly
    /// with null, so loadnum can reach the list count. An empty list never triggers LoadChildObj,
    /// so it is closed here instead.
    /// </summary>
    void GetSpriteData(List<TalkMoudleDate> talklist)
    {
        if (talklist.Count > 0)
        {
            m_IconData.Clear();

            foreach (TalkMoudleDate data in talklist)
            {
                string name = string.Empty;
                if (data.talkerType == (int)TalkerTypeConst.TALKER_TYPE_PLAYER)
                {
                    // The figureurl-to-sprite mapping must match ShowPlayer's, because ShowPlayer
                    // later looks up the atlas under the same names.
                    if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY1)
                    {
                        name = "152017s";
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY2)
                    {
                        name = "152018s";
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY3)
                    {
                        name = "152019s";
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL1)
                    {
                        name = "152020s";
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL2)
                    {
                        name = "152021s";
                    }
                    else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL3)
                    {
                        name = "152022s";
                    }

                    // The name stays empty when figureurl matches none of the six head sculptures.
                    if (!name.Equals(string.Empty))
                    {
                        LoadUIData res = new LoadUIData();
                        res.packName = name;
                        res.LoadUICallBack = LoadChildObj;
                        res.name = name;
                        res.isMask = false;

                        // The sprite name serves as both the pack name and the key that
                        // LoadChildObj stores the atlas under.
                        BundleMgr.Instance.LoadUI(res);
                    }
                    else
                    {
                        LoadChildObj(null);
                    }
                }
                else if (data.talkerType == (int)TalkerTypeConst.TALKER_TYPE_NPC)
                {
                    ResourceMoudleData rData = Singleton<fileMgr>.GetInstance().GetData(data.npcResId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
                    // A missing resource row gives an empty name and thus a null callback, not a
                    // load.
                    name = rData != null ? rData.headName : string.Empty;
                    if (!name.Equals(string.Empty))
                    {
                        LoadUIData res = new LoadUIData();
                        res.packName = name;
                        res.LoadUICallBack = LoadChildObj;
                        res.name = name;
                        res.isMask = false;

                        BundleMgr.Instance.LoadUI(res);
                    }
                    else
                    {
                        LoadChildObj(null);
                    }
                }
                else
                {
                    LoadChildObj(null);
                }
            }

        }
        else
        {
            SetActive(false);
            Singleton<GameDataCenter>.GetInstance().task.m_CurSelectTask.SetActive(true);
        }
    }

    /// <summary>
    /// Bundle load callback. It stores the loaded atlas, and on the final expected call it lays out
    /// the first two speakers and opens the dialog.
    /// </summary>
    void LoadChildObj(LoadUIData data)
    {
        // Counted before the null check so that entries without a portrait still count toward
        // completion.
        loadnum++;
        if (data != null)
        {
            GameObject obj = data.ob as GameObject;

            UIAtlas atlas = obj.transform.GetComponent<UIAtlas>();

            // Several entries can share one portrait, so a repeated name keeps the first atlas
            // stored.
            if (!m_IconData.ContainsKey(data.name))
            {
                m_IconData.Add(data.name, atlas);
            }
        }

        // Callbacks can arrive in any order. With 3 entries, two loaded atlases plus one null call
        // bring loadnum to 3 and run the setup once.
        if (loadnum == m_sTalkList.Count)
        {
            if (m_sTalkList.Count > 0)
            {
                ResourceMoudleData rData = null;
                // Entry 0 goes into the left slot at full colour. NPC portraits scale the icon's
                // parent to 0.6 and player portraits to 0.8.
                if (m_sTalkList[0].talkerType == (int)TalkerTypeConst.TALKER_TYPE_NPC)
                {
                    // A npcResId of -1 skips the portrait lookup, leaving whatever sprite the slot
                    // already had.
                    if (m_sTalkList[0].npcResId != -1)
                    {
                        rData = Singleton<fileMgr>.GetInstance().GetData(m_sTalkList[0].npcResId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
                        SetSpriteName(m_PlayerIcon, rData.headName);
                    }

                    if (m_sTalkList[0].npcName.Equals(string.Empty))
                    {
                        m_NpcName.text = string.Empty;
                    }
                    else
                    {
                        m_NpcName.text = m_sTalkList[0].npcName;
                    }

                    m_PlayerIcon.color = new Color(1, 1, 1);
                    m_PlayerIcon.transform.parent.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                }
                else if (m_sTalkList[0].talkerType == (int)TalkerTypeConst.TALKER_TYPE_PLAYER)
                {
                    ShowPlayer(m_PlayerIcon);

                    m_NpcName.text = (Singleton<GameDataCenter>.GetInstance().playerData.name);

                    m_PlayerIcon.color = new Color(1, 1, 1);
                    m_PlayerIcon.transform.parent.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                }

                // Entry 1 goes into the right slot, dimmed to 0.45 grey because entry 0 is
                // speaking; a single-entry talk hides the right icon and PanelR.
                if (m_sTalkList.Count > 1)
                {
                    m_NpcIcon.gameObject.SetActive(true);
                    m_GODialogBox.transform.FindChild("PanelR").gameObject.SetActive(true);
                    if (m_sTalkList[1].talkerType == (int)TalkerTypeConst.TALKER_TYPE_NPC)
                    {
                        if (m_sTalkList[1].npcResId != -1)
                        {
                            rData = Singleton<fileMgr>.GetInstance().GetData(m_sTalkList[1].npcResId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
                            SetSpriteName(m_NpcIcon, rData.headName);
                        }

                        if (m_sTalkList[1].npcName.Equals(string.Empty))
                        {
                            m_UserName.text = string.Empty;
                        }
                        else
                        {
                            m_UserName.text = m_sTalkList[1].npcName;
                        }

                        m_NpcIcon.color = new Color(0.45f, 0.45f, 0.45f);
                        m_NpcIcon.transform.parent.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                    }
                    else if (m_sTalkList[1].talkerType == (int)TalkerTypeConst.TALKER_TYPE_PLAYER)
                    {
                        ShowPlayer(m_NpcIcon);

                        m_UserName.text = (Singleton<GameDataCenter>.GetInstance().playerData.name);

                        m_NpcIcon.color = new Color(0.45f, 0.45f, 0.45f);
                        m_NpcIcon.transform.parent.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                    }
                }
                else if (m_sTalkList.Count <= 1)
                {
                    m_NpcIcon.gameObject.SetActive(false);
                    m_GODialogBox.transform.FindChild("PanelR").gameObject.SetActive(false);
                }
            }

            if (m_sTalkList.Count == 0)
            {
                SetActive(false);

                Singleton<GameDataCenter>.GetInstance().task.m_CurSelectTask.SetActive(true);
            }
            else
            {
                // The first line is shown only after all portraits are in place, since
                // SetSpriteName needs their atlases.
                m_Text.text = m_sTalkList[0].talkString;
                SetActive(true);
            }
        }
    }

    /// <summary>
    /// sid is sent to the server as taskId, and id is the row key into the task table. The counters
    /// are reset before GetSpriteData because load callbacks compare against the new list.
    /// </summary>
    public void InitTalkList(string sid, int id, ButtonState state)
    {
        loadnum = 0;
        m_taskid = sid;
        m_buttonState = state;
        if (m_sTalkList.Count != 0)
        {
            m_sTalkList.Clear();
        }

        m_iIndex = 0;

        TaskMoudleData tData = Singleton<fileMgr>.GetInstance().GetData(id, CsvType.CSV_TYPE_TASK) as TaskMoudleData;
        TalkMoudleDate talkdata = null;

        // Each state reads a different talk id list from the task row. Ids with no talk row are
        // dropped, so the list and the load target can be shorter than the id list.
        switch (state)
        {
            case ButtonState.ACCEPT_TASK:
                for (int i = 0; i < tData.setTaskTalkId.Count; i++)
                {
                    talkdata = Singleton<fileMgr>.GetInstance().GetData(tData.setTaskTalkId[i], CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
                    if (talkdata != null)
                    {
                        Singleton<debug>.GetInstance().CheckNotNull(talkdata);
                        m_sTalkList.Add(talkdata);
                    }
                }
                break;
            case ButtonState.CHECK_TASK:
                for (int i = 0; i < tData.unfilTaskTalkId.Count; i++)
                {
                    talkdata = Singleton<fileMgr>.GetInstance().GetData(tData.unfilTaskTalkId[i], CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
                    if (talkdata != null)
                    {
                        Singleton<debug>.GetInstance().CheckNotNull(talkdata);
                        m_sTalkList.Add(talkdata);
                    }
                }
                break;
            case ButtonState.GET_TASK:
                for (int i = 0; i < tData.filTaskTalkId.Count; i++)
                {
                    talkdata = Singleton<fileMgr>.GetInstance().GetData(tData.filTaskTalkId[i], CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
                    if (talkdata != null)
                    {
                        Singleton<debug>.GetInstance().CheckNotNull(talkdata);
                        m_sTalkList.Add(talkdata);
                    }
                }
                break;
            case ButtonState.NPC_TASK:
                for (int i = 0; i < tData.attackNpcTalkId.Count; i++)
                {
                    talkdata = null;
                    // Only the NPC_TASK list skips -1 ids before looking them up.
                    if (tData.attackNpcTalkId[i] != -1)
                    {
                        talkdata = Singleton<fileMgr>.GetInstance().GetData(tData.attackNpcTalkId[i], CsvType.CSV_TYPE_TALK) as TalkMoudleDate;
                    }
                    if (talkdata != null)
                    {
                        Singleton<debug>.GetInstance().CheckNotNull(talkdata);
                        m_sTalkList.Add(talkdata);
                    }
                }
                break;
        }
        GetSpriteData(m_sTalkList);
    }

    /// <summary>
    /// Resets both icons to white and dims one of them: an even index dims m_NpcIcon (right) and an
    /// odd one dims m_PlayerIcon (left). Index 0 therefore keeps the left speaker lit, matching the
    /// layout from LoadChildObj.
    /// </summary>
    void ShowActiveIcon(int index)
    {
        m_NpcIcon.color = new Color(1, 1, 1);
        m_PlayerIcon.color = new Color(1, 1, 1);
        if (index % 2 == 0)
        {
            m_NpcIcon.color = new Color(0.45f, 0.45f, 0.45f);
        }
        else
        {
            m_PlayerIcon.color = new Color(0.45f, 0.45f, 0.45f);
        }
    }

    /// <summary>
    /// Sets icon to the player's head sprite chosen by figureurl; an unmatched value keeps the
    /// icon's current sprite name, which must still be a key in m_IconData.
    /// </summary>
    void ShowPlayer(UISprite icon)
    {
        if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY1)
        {
            icon.spriteName = "152017s";
        }
        else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY2)
        {
            icon.spriteName = "152018s";
        }
        else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.BOY3)
        {
            icon.spriteName = "152019s";
        }
        else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL1)
        {
            icon.spriteName = "152020s";
        }
        else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL2)
        {
            icon.spriteName = "152021s";
        }
        else if (Singleton<GameDataCenter>.GetInstance().playerData.figureurl == (int)HeadSculpture.GIRL3)
        {
            icon.spriteName = "152022s";
        }

        SetSpriteName(icon, icon.spriteName);

        GetSpriteScale(icon, icon.spriteName);
    }

    /// <summary>
    /// Assigns the sprite together with its cached atlas, then sizes the widget to it; the
    /// dictionary indexer throws KeyNotFoundException for a name that was never loaded.
    /// </summary>
    void SetSpriteName(UISprite icon, string spriteName)
    {
        icon.spriteName = spriteName;

        icon.atlas = m_IconData[spriteName];
        GetSpriteScale(icon, spriteName);
    }

    /// <summary>
    /// Sizes the widget to the pixel width and height of the sprite currently set on its atlas;
    /// both branches give the same result.
    /// </summary>
    void GetSpriteScale(UISprite icon, string spriteName)
    {
        UISpriteData spriteData = icon.GetAtlasSprite();
        if (icon.name.Equals("iconm"))
        {
            icon.width = spriteData.width;
            icon.height = spriteData.height;
        }
        else
        {
            icon.width = (int)spriteData.width;
            icon.height = (int)spriteData.height;
        }
    }
}
