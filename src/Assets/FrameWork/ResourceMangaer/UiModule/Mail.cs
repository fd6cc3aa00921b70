/*
 * Runs a mail window. It sorts the mails the server sends, builds one row for each mail that has
 * not expired, shows the selected mail's text and attachment slots, and sends read, claim and
 * delete requests. Each row is named by its index in m_MailDto, and click handlers use that name
 * to find the row's data again. The handlers share three pieces of state: m_ChangSelect (the
 * highlighted row), m_currentSelect (that row's data) and m_Deleteselect (the delete button
 * waiting to act). Request handlers only send messages; DeleteMail, DeleteAllMail and GetMail are
 * the separate methods that update the view. The static MailUI.m_DeleteType tells YesOnclick
 * whether a confirmed delete is for one mail or for all of them.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.GameEnitity;
using GameMessgeHandle;
using MuscClip;
using AppUtility;
using common;
using GameLogical;
public class Mail : UIParent {
    private Transform m_DelAll;//全部删除
    private Transform m_Get;//领取按钮

    private Transform m_MailList;//邮件列表
    private Transform m_AffixList;//附件列表
    private Transform m_MailPrefab;//邮件原型

    private Transform m_AffixPackage;//道具附件
    private Transform m_AffixPet;//宠物附件原型

    private Transform m_Detail;//细节

    private Transform m_Show;//废弃邮件提示板
    private Transform m_Yes;
    private Transform m_No;
    private UILabel m_showTitle;
    private UILabel m_ShowContain;

    private Transform m_Line;//邮件为空时显示的东西

    private UILabel m_Title;//邮件标题
    private UILabel m_GetToken;//领取代币
    private UILabel m_GetMoney;//领取金币
    private UILabel m_GetExp;//领取经验
    private UILabel m_Content;//邮件内容

    private UILabel m_Gold;
    private UILabel m_Money;

    /// <summary>
    /// This is the same list instance passed to Receive, already sorted in place. Row names index
    /// into it, so it must not be reordered while rows exist.
    /// </summary>
    private List<EmailDto> m_MailDto;//发过来的邮件
    private EmailDto m_currentSelect;//当前选择的邮件

    /// <summary>
    /// Holds a row's "Button" child, not the row itself, so YesOnclick and DeleteMail go through
    /// .parent to reach the row.
    /// </summary>
    private Transform  m_Deleteselect;//当前将要删除的邮件选项
    /// <summary>
    /// Transform of the highlighted row. Reset sets it to null, and ReadOnClick checks for that
    /// before clearing the old highlight.
    /// </summary>
    private Transform m_ChangSelect;//当前选择切换
    /// <summary>
    /// Reused for both prompt strings, so after construction it holds the last dictionary entry
    /// that was read.
    /// </summary>
    private DictionaryData dic ;
    public Mail(Transform parent)
        : base(parent.gameObject) {
        // Detail widgets are found under parent, while the list, prompt, title bar and delete-all
        // button are found under parent.parent. Both levels must exist or FindChild returns null
        // and the next call throws.
        m_Detail = parent.FindChild("Contain");
        m_Show = parent.parent.FindChild("Show");
        m_Line = parent.parent.FindChild("Line/Line");

        m_Gold = parent.parent.FindChild("title/Gold").GetComponent<UILabel>();
        m_Money = parent.parent.FindChild("title/Money").GetComponent<UILabel>();

        m_showTitle = parent.parent.FindChild("Show/Title").GetComponent<UILabel>();
        m_ShowContain = parent.parent.FindChild("Show/Label").GetComponent<UILabel>();

        dic = (DictionaryData)fileMgr.GetInstance().GetData(73, CsvType.CSV_TYPE_DICTIONARY);

        m_showTitle.text = dic.str;
         dic = (DictionaryData)fileMgr.GetInstance().GetData(76, CsvType.CSV_TYPE_DICTIONARY);
         m_ShowContain.text = dic.str;
        m_Yes = parent.parent.FindChild("Show/Yes");
        UIEventListener.Get(m_Yes.gameObject).onClick += YesOnclick;

        m_No = parent.parent.FindChild("Show/No");
        UIEventListener.Get(m_No.gameObject).onClick += NoOnclick;

        m_DelAll = parent.parent.FindChild("Line/DeleteAll");
        UIEventListener.Get(m_DelAll.gameObject).onClick += DeleteAllOnClick;

        m_Get = parent.FindChild("Contain/Get");
        UIEventListener.Get(m_Get.gameObject).onClick += GetOnClick;

        m_MailList = parent.parent.FindChild("Line/MailItem");
        // Mail rows are cloned from a prefab held by gameGlobal.g_MailUI. Attachment slots are
        // cloned from the shared item and pet icons below.
        m_MailPrefab = (gameGlobal.g_MailUI.m_objList["MailItem"] as GameObject).transform;

        m_AffixList = parent.FindChild("Contain/List");
        m_AffixPackage = gameGlobal.g_IconData.CommonObjectItem.transform;
        m_AffixPet = gameGlobal.g_IconData.CommonPetItem.transform;


        m_Title = parent.FindChild("Contain/Title").GetComponent<UILabel>();
        m_GetToken = parent.FindChild("Contain/Token").GetComponent<UILabel>();
        m_GetMoney = parent.FindChild("Contain/Money").GetComponent<UILabel>();
        m_GetExp = parent.FindChild("Contain/Exp").GetComponent<UILabel>();
        m_Content = parent.FindChild("Contain/Panel/Label").GetComponent<UILabel>();

        // Starts with zeroed reward labels and an empty title until Inist or Detail fills them.
        m_GetExp.text = "0";
        m_GetMoney.text = "0";
        m_GetToken.text = "0";
        m_Title.text = string.Empty;
        SetMoney();
    }

    /// <summary>
    /// 收到邮件
    /// </summary>
    /// <param name="emailDto"></param>
    public void Receive(List<EmailDto> emailDto) {
        // Sorts in place with a bubble pass that walks from the end toward i. The order is unread
        // first (the lower isRead value wins), then mails with attachments, then the newer
        // createDate. Example: A(read 1), B(unread, no attachment, date 100) and C(unread,
        // attachment, date 50) end up as C, B, A.
        EmailDto swap;
        for (int i = 0; i < emailDto.Count; i++) {
            for (int j = emailDto.Count - 1; j > i; j--) {
                if (emailDto[j].isRead < emailDto[j - 1].isRead) {
                    swap = emailDto[j - 1];
                    emailDto[j - 1] = emailDto[j];
                    emailDto[j] = swap;
                } else if (emailDto[j].isRead == emailDto[j - 1].isRead) {
                    // A later mail with attachments moves ahead of an earlier mail without them
                    // when both have the same read state. In the reverse case neither branch
                    // swaps, so the attachment-bearing mail stays in front.
                    if (emailDto[j].affixList.Count != 0 && emailDto[j - 1].affixList.Count == 0) {
                        swap = emailDto[j - 1];
                        emailDto[j - 1] = emailDto[j];
                        emailDto[j] = swap;
                        continue;
                    }
                    if (emailDto[j].affixList.Count == 0 && emailDto[j - 1].affixList.Count == 0 || emailDto[j].affixList.Count != 0 && emailDto[j - 1].affixList.Count != 0) {
                        // createDate is parsed as a long on every comparison; a value that is not
                        // numeric makes long.Parse throw a FormatException.
                        if (long.Parse(emailDto[j].createDate) > long.Parse(emailDto[j - 1].createDate)) {
                            swap = emailDto[j - 1];
                            emailDto[j - 1] = emailDto[j];
                            emailDto[j] = swap;
                        }
                    }
                }
            }
        }
        // Keeps the caller's list rather than a copy, so row indices stay valid only as long as
        // that list is not changed from outside.
        m_MailDto = emailDto;
        Inist(m_MailDto);
    }
    public void Sort() { }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="emailDto"></param>
    public void Inist(List<EmailDto> emailDto) {
        //天   
        DictionaryData day = (DictionaryData)fileMgr.GetInstance().GetData(64, CsvType.CSV_TYPE_DICTIONARY);
        //将上次的内容全部清零
        if (m_MailList.childCount != 0) {
            // The child count is captured first. Each detached child leaves the list at once, so
            // index 0 always names the next remaining child. Destroy is deferred by Unity, which
            // is why the child is detached before it is destroyed.
            int count = m_MailList.childCount;
            for (int i = 0; i < count; i++) {
                GameObject cube = m_MailList.transform.GetChild(0).gameObject;
                cube.transform.parent = null;
                Object.DestroyObject(cube);
                System.GC.Collect();
            }

            // Runs only when old rows existed. The branch below then sets the empty marker again
            // from the new list's count.
            m_Detail.gameObject.SetActive(true);
            m_Line.gameObject.SetActive(false);
        }

        //如果邮件不为空
        if (emailDto.Count != 0) {
            m_Line.gameObject.SetActive(false);
            // The Get button is enabled whenever any mail exists. For the first row, Detail then
            // narrows this to whether that mail has attachments.
            m_Get.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_023";
            m_Get.GetComponent<BoxCollider>().enabled = true;
        } else {
            m_Line.gameObject.SetActive(true);
            m_Get.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            m_Get.GetComponent<BoxCollider>().enabled = false;
        }
        //默认关闭邮件是否删除提示窗口
        m_Show.gameObject.SetActive(false);

        //实例化不同的信件
        for (int i = 0; i < emailDto.Count; i++) {
            // createDate is converted to client time, and the result is used as DateTime ticks.
            long clienCreateTild = long.Parse(emailDto[i].createDate);
            clienCreateTild = Singleton<GlobolFun>.GetInstance().SeverTimeToClientTime(clienCreateTild);
            System.DateTime dt = new System.DateTime(clienCreateTild);

            // Only mails with days left get a row. Skipped mails still use up their index, so row
            // names can have gaps (for example "0", "2") but always match positions in m_MailDto.
            if (TimeCountBack(dt) > 0) {
                Transform tfm = NGUITools.AddChild(m_MailList.gameObject, m_MailPrefab.gameObject).transform;
                tfm.name = i.ToString();
                UIEventListener.Get(tfm.FindChild("Button").gameObject).onClick += DeleteOnClick;
                tfm.FindChild("Title").GetComponent<UILabel>().text = emailDto[i].title;
                // Only the minute is zero-padded, so 9:05 on 2 March shows as "2/3" style parts
                // without padding, for example a date like "Y/3/2" and a time of "9:05".
                tfm.FindChild("Date").GetComponent<UILabel>().text = dt.Year + "/" + dt.Month + "/" + dt.Day;

                if (dt.Minute < 10) {
                    tfm.FindChild("Time").GetComponent<UILabel>().text = dt.Hour + ":0" + dt.Minute;
                } else {
                    tfm.FindChild("Time").GetComponent<UILabel>().text = dt.Hour + ":" + dt.Minute;
                }

                // The remaining-day count from TimeCountBack is shown in front of the dictionary
                // suffix held by day.
                tfm.FindChild("Day").GetComponent<UILabel>().text = TimeCountBack(dt) + day.str;
                UIEventListener.Get(tfm.gameObject).onClick += ReadOnClick;

                //如果没有附件
                if (emailDto[i].affixList.Count == 0) {
                    // The IsReceive sprite marks a mail that has attachments. DeleteAllOnClick
                    // reads this flag from the rows instead of from the data.
                    tfm.FindChild("IsReceive").GetComponent<UISprite>().enabled = false;
                } else {
                    tfm.FindChild("IsReceive").GetComponent<UISprite>().enabled = true;
                }

                //判断是否已读
                if (emailDto[i].isRead == 0) {
                    tfm.FindChild("IsRead").GetComponent<UISprite>().spriteName = "UI_youjian_002";
                    tfm.FindChild("Title").GetComponent<UILabel>().color = new Color(1, 1, 1);
                } else {
                    tfm.FindChild("IsRead").GetComponent<UISprite>().spriteName = "UI_youjian_003";
                    tfm.FindChild("Title").GetComponent<UILabel>().color = new Color(0.4f, 0.4f, 0.4f);
                }

                // Index 0 is auto-selected. It is marked read on the server, highlighted and
                // detailed right away. If mail 0 has expired, no row is created, so nothing is
                // selected here.
                if (i == 0) {
                    m_ChangSelect = tfm;
                    m_currentSelect = emailDto[0];
                    Dictionary<string, object> dicSend = new Dictionary<string, object>();
                    dicSend.Add("emailId", m_currentSelect.id);
                    main.SendNetMessage(BuildingMessageRegister.MAIL_READ, dicSend);

                    m_ChangSelect.FindChild("choice").gameObject.SetActive(true);

                    m_ChangSelect.FindChild("IsRead").GetComponent<UISprite>().spriteName = "UI_youjian_003";
                    m_ChangSelect.FindChild("Title").GetComponent<UILabel>().color = new Color(0.4f, 0.4f, 0.4f);
                    Detail();
                }
            }
            // Called once per mail rather than once after the loop. It only refreshes the gold and
            // money labels from player data.
            SetMoney();
        }
        //如果邮件为空
        if (emailDto.Count == 0) {
            m_Content.gameObject.SetActive(false);
        } else {
            m_Content.gameObject.SetActive(true);

        }

        // Asks the grid to lay out the new rows again.
        m_MailList.GetComponent<UIGrid>().repositionNow = true;
    }
    /// <summary>
    /// 设置金币和钞票
    /// </summary>
    private void SetMoney() {
        m_Gold.text = GameDataCenter.GetInstance().playerData.gold.ToString();
        m_Money.text = GameDataCenter.GetInstance().playerData.money.ToString();
    }
    /// <summary>
    /// 删除所有邮件
    /// </summary>
    public void DeleteAllOnClick(GameObject go) {
        // Does nothing when the list has no rows.
        if (m_MailList.GetChildCount() == 0) return;

        // Sets the shared flag so YesOnclick sends a delete-all request if the prompt is
        // confirmed.
        MailUI.m_DeleteType = true;
        Dictionary<string, object> dicSend = new Dictionary<string, object>();
        // A null emailId is the request form this class uses for deleting every mail.
        dicSend.Add("emailId", null);

        int count = 0;
        //如果邮件中没有带附件，则直接删除所有信件
        for (int i = 0; i < m_MailList.childCount; i++) {
            // Stops at the first row that still has attachments and asks for confirmation. count
            // therefore ends as 0 or 1, and 0 means the delete-all request is sent without asking.
            if (m_MailList.GetChild(i).FindChild("IsReceive").GetComponent<UISprite>().enabled) {
                count++;
                //提示是否删除邮件
                m_Show.gameObject.SetActive(true);
                break;
            }
        }

        if (count == 0) {
            main.SendNetMessage(BuildingMessageRegister.MAIL_DELETE, dicSend);
        }

        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    public void DeleteAllMail() {
        // Same detach-then-destroy loop as in Inist. Reset afterwards needs the attachment slots
        // built by Detail.
        int count = m_MailList.transform.childCount;
        for (int i = 0; i < count; i++) {
            GameObject cube = m_MailList.transform.GetChild(0).gameObject;
            cube.transform.parent = null;
            Object.DestroyObject(cube);
            System.GC.Collect();
        }
        Reset();
        m_Line.gameObject.SetActive(true);
    }
    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetOnClick(GameObject go) {
        // Assumes the selected mail has at least one attachment; Detail and GetMail disable the
        // Get button's collider when that list is empty. emailReward becomes 0 when the first
        // attachment is type 2 and 1 when it is type 3, and otherwise keeps its previous value.
        if (m_currentSelect.affixList[0].type == 2) {
            GameDataCenter.GetInstance().emailReward = 0;
        } else if (m_currentSelect.affixList[0].type == 3) {
            GameDataCenter.GetInstance().emailReward = 1;
        }
        Dictionary<string, object> dicSend = new Dictionary<string, object>();
        dicSend.Add("emailId", m_currentSelect.id);
        main.SendNetMessage(BuildingMessageRegister.MAIL_GET, dicSend);
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// 领取附件
    /// </summary>
    public void GetMail() {


        // Applies a completed claim to the view. Reward labels go back to "0" and every attachment
        // slot shows the empty sprites.
        m_GetExp.text = "0";
        m_GetMoney.text = "0";
        m_GetToken.text = "0";

        for (int i = 0; i < m_AffixList.childCount; i++) {
            // A slot with "Out/zhiye" was cloned from the pet prefab, which has a different child
            // layout. Any other slot is handled as an item slot.
            if (m_AffixList.GetChild(i).FindChild("Out/zhiye") != null) {
                m_AffixList.GetChild(i).FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
                m_AffixList.GetChild(i).FindChild("Inside/Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
                m_AffixList.GetChild(i).FindChild("Out").gameObject.SetActive(false);
            } else {
                m_AffixList.GetChild(i).FindChild("Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
                m_AffixList.GetChild(i).FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
                m_AffixList.GetChild(i).FindChild("Count").GetComponent<UILabel>().text = string.Empty;
            }
        }


        m_ChangSelect.FindChild("IsReceive").GetComponent<UISprite>().enabled = false;
        Debug.Log(m_MailDto[int.Parse(m_ChangSelect.gameObject.name)].affixList.Count);
        // Clears the local attachment list of the highlighted mail, found through its row name.
        // After this, DeleteOnClick deletes that mail without the prompt and Detail shows it with
        // no attachments.
        m_MailDto[int.Parse(m_ChangSelect.gameObject.name)].affixList.Clear();
        m_Get.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
        m_Get.GetComponent<BoxCollider>().enabled = false;

        SetMoney();

        // Stores the highlighted row's delete button in the same form DeleteOnClick uses, so a
        // later DeleteMail removes this row.
        m_Deleteselect = m_ChangSelect.FindChild("Button");
    }
    //删除本地的邮件
    public void DeleteOnClick(GameObject go) {
        // While the prompt is open, no new request is sent. The flag and target below are still
        // overwritten, so a later Yes acts on the row clicked last.
        if (!m_Show.gameObject.activeSelf) {
            // go is the row's Button, so its parent's name is the m_MailDto index. A mail that
            // still has attachments asks for confirmation first; one without attachments is
            // deleted straight away.
            if (m_MailDto[int.Parse(go.transform.parent.name)].affixList.Count != 0) {
                //提示是否删除邮件
                m_Show.gameObject.SetActive(true);
            } else {
                Dictionary<string, object> dicSend = new Dictionary<string, object>();
                dicSend.Add("emailId", m_MailDto[int.Parse(go.transform.parent.name)].id);
                main.SendNetMessage(BuildingMessageRegister.MAIL_DELETE, dicSend);
            }

        }
        MailUI.m_DeleteType = false;
        m_Deleteselect = go.transform;
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// 确定删掉此邮件
    /// </summary>
    public void YesOnclick(GameObject go) {
        // true means the prompt was opened by DeleteAllOnClick, false means it was opened by a
        // single row's delete button.
        if (MailUI.m_DeleteType) {
            Dictionary<string, object> dicSend = new Dictionary<string, object>();
            dicSend.Add("emailId", null);
            main.SendNetMessage(BuildingMessageRegister.MAIL_DELETE, dicSend);
        } else {
            Dictionary<string, object> dicSend = new Dictionary<string, object>();
            // Uses m_Deleteselect.parent because m_Deleteselect holds the Button child, not the
            // row.
            dicSend.Add("emailId", m_MailDto[int.Parse(m_Deleteselect.parent.name)].id);
            main.SendNetMessage(BuildingMessageRegister.MAIL_DELETE, dicSend);
        }
        m_Show.gameObject.SetActive(false);
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        gameGlobal.ClickEffect(go);
    }
    /// 取消删掉此邮件
    public void NoOnclick(GameObject go) {
        m_Show.gameObject.SetActive(false);
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
    }


    public void DeleteMail() {
        // Clears the detail panel when the removed row is the highlighted one, which also sets
        // m_ChangSelect to null.
        if (m_Deleteselect.parent == m_ChangSelect) {
            Reset();
        }
        // The row is detached before it is destroyed so that childCount below already leaves it
        // out. The list position and clip offset are then reset to fixed values.
        m_Deleteselect.transform.parent.parent = null;
        Object.DestroyObject(m_Deleteselect.parent.gameObject);
        System.GC.Collect();

        m_MailList.GetComponent<UIGrid>().repositionNow = true;
        m_MailList.localPosition = new Vector3(-223, 129, 0);
        m_MailList.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);


        if (m_MailList.childCount == 0) {
            m_Line.gameObject.SetActive(true);
        } else {
            m_Line.gameObject.SetActive(false);
        }
    }
    //点击时读取详细邮件
    public void ReadOnClick(GameObject go) {
        // Clicking the row that is already highlighted returns early and sends no second
        // MAIL_READ.
        if (m_ChangSelect != null) {
            if (m_ChangSelect.Equals(go.transform)) {
                return;
            }
            m_ChangSelect.FindChild("choice").gameObject.SetActive(false);
        }
        m_ChangSelect = go.transform;
        //发送已读信息
        m_currentSelect = m_MailDto[int.Parse(go.name)];
        Dictionary<string, object> dicSend = new Dictionary<string, object>();
        dicSend.Add("emailId", m_currentSelect.id);
        main.SendNetMessage(BuildingMessageRegister.MAIL_READ, dicSend);


        m_ChangSelect.FindChild("choice").gameObject.SetActive(true);

        // Marks the row as read on the client straight away, using the same sprite and grey title
        // as already-read rows.
        m_ChangSelect.FindChild("IsRead").GetComponent<UISprite>().spriteName = "UI_youjian_003";
        m_ChangSelect.FindChild("Title").GetComponent<UILabel>().color = new Color(0.4f, 0.4f, 0.4f);

    }
    /// <summary>
    /// 详细
    /// </summary>
    public void Detail() {
        // Labels are blanked first so the checks after the loop can tell which reward types were
        // missing and set those to "0". If one type appears more than once, the last value wins.
        m_GetExp.text = string.Empty;
        m_GetMoney.text = string.Empty;
        m_GetToken.text = string.Empty;

        m_Detail.gameObject.SetActive(true);
        // Removes all existing attachment slots with the same detach-then-destroy pattern used for
        // rows.
        int count = m_AffixList.childCount;
        for (int i = 0; i < count; i++) {
            GameObject cube = m_AffixList.transform.GetChild(0).gameObject;
            cube.transform.parent = null;
            Object.DestroyObject(cube);
            System.GC.Collect();
        }
        m_Title.text = m_currentSelect.title;
        m_Content.text = m_currentSelect.content;
        Transform tfm;
        //读取附件
        int a = 0;
        for (int i = 0; i < m_currentSelect.affixList.Count; i++) {
            switch (m_currentSelect.affixList[i].type) {
                //获得金币
                case 1:
                    m_GetMoney.text = string.Empty + m_currentSelect.affixList[i].value;
                    break;
                //获得宠物
                case 2:
                    a++;
                    IconType iconType;
                    UIAtlas atlas;
                    string names;
                    iconType = IconType.Pet;
                    gameGlobal.g_IconData.GetData(iconType, m_currentSelect.affixList[i].configId, out atlas, out names);
                    tfm = (Transform)NGUITools.AddChild(m_AffixList.gameObject, m_AffixPet.gameObject).transform;
                    tfm.name = a.ToString();
                    tfm.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlas;
                    tfm.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = names;
                    PetMoudleData date = (PetMoudleData)fileMgr.GetInstance().GetData(m_currentSelect.affixList[i].configId, CsvType.CSV_TYPE_PET);
                    // Hides every child under "Out" except the star group.
                    for (int j = 0; j < tfm.FindChild("Out").childCount; j++) {
                        if (tfm.FindChild("Out").GetChild(j).name != "Star") {
                            tfm.FindChild("Out").GetChild(j).gameObject.SetActive(false);
                        }
                    }

                    // Shows star1 through star5 up to the pet's grade. For example, grade 3 turns
                    // on stars 1 to 3 and hides 4 and 5.
                    for (int k = 1; k <= 5; k++) {
                        tfm.FindChild("Out/Star/star" + k).gameObject.SetActive(k <= date.grade ? true : false);
                    }
                    tfm.FindChild("Out/Star").GetComponent<UIGrid>().repositionNow = true;

                    if (date != null) {
                        UISprite frame = tfm.FindChild("Inside/Frame").GetComponent<UISprite>();
                        // The pet frame always gets value 1, while item frames below use the
                        // quality from the item data.
                        CommonFunction.SetFrame(frame, 1);
                    } else {
                        Debug.Log("item == null");
                    }

                    tfm.localPosition = new Vector3(0, 0, -1);
                    break;
                //获得物品说明
                case 3:
                    a++;
                    IconType iconType1;
                    UIAtlas atlas1;
                    string names1;
                    iconType1 = IconType.Item;
                    gameGlobal.g_IconData.GetData(iconType1, m_currentSelect.affixList[i].configId, out atlas1, out names1);
                    tfm = (Transform)NGUITools.AddChild(m_AffixList.gameObject, m_AffixPackage.gameObject).transform;
                    tfm.name = a.ToString();
                    tfm.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas1;
                    tfm.FindChild("Sprite").GetComponent<UISprite>().spriteName = names1;
                    // Item slots show the attachment value as a count. Pet slots show no count.
                    tfm.FindChild("Count").GetComponent<UILabel>().text = string.Empty + m_currentSelect.affixList[i].value;
                    ItemMoudleData date1 = (ItemMoudleData)fileMgr.GetInstance().GetData(m_currentSelect.affixList[i].configId, CsvType.CSV_TYPE_ITEM);
                    if (date1 != null) {
                        UISprite frame = tfm.FindChild("Frame").GetComponent<UISprite>();
                        CommonFunction.SetFrame(frame, date1.quality);
                    } else {
                        Debug.Log("item1 == null");
                    }

                    tfm.localPosition = new Vector3(0, 0, -1);
                    break;
                //获得代币
                case 4:
                    m_GetToken.text = string.Empty + m_currentSelect.affixList[i].value;
                    break;
                //获得经验
                case 5:
                    m_GetExp.text = string.Empty + m_currentSelect.affixList[i].value;
                    break;
            }
        }

        //如果金币为空
        if (m_GetMoney.text == string.Empty) {
            m_GetMoney.text = "0";
        }

        //如果代币为空
        if (m_GetToken.text == string.Empty) {
            m_GetToken.text = "0";
        }

        //如果经验为空
        if (m_GetExp.text == string.Empty) {
            m_GetExp.text = "0";
        }

        //如果附件为空
        if (m_currentSelect.affixList.Count == 0) {
            a = 0;
            m_GetExp.text = "0";
            m_GetMoney.text = "0";
            m_GetToken.text = "0";
            m_Get.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            m_Get.GetComponent<BoxCollider>().enabled = false;
        } else {
            m_Get.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_023";
            m_Get.GetComponent<BoxCollider>().enabled = true;
        }

        // Pads with empty item slots up to three. Example: one item attachment gives a = 1, so two
        // blank slots are added. With three or more icon attachments, none are added.
        for (; a < 3; a++) {
            tfm = (Transform)NGUITools.AddChild(m_AffixList.gameObject, m_AffixPackage.gameObject).transform;
            tfm.name = a.ToString();
            tfm.FindChild("Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
            tfm.FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
            tfm.FindChild("Count").GetComponent<UILabel>().text = string.Empty;
            tfm.localPosition = new Vector3(0, 0, -1);
        }
        m_AffixList.GetComponent<UIGrid>().repositionNow = true;
    }
    public void Reset() {
        // Clears the detail panel without destroying slots. It touches exactly the first three
        // slots, so it needs the three or more children that Detail's padding provides.
        m_GetExp.text = string.Empty;
        m_GetMoney.text = string.Empty;
        m_GetToken.text = string.Empty;
        m_Title.text = string.Empty;
        m_Content.text = string.Empty;

        for (int i = 0; i < 3; i++) {
            if (m_AffixList.GetChild(i).FindChild("Out/zhiye") != null) {
                m_AffixList.GetChild(i).FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
                m_AffixList.GetChild(i).FindChild("Inside/Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
                m_AffixList.GetChild(i).FindChild("Out").gameObject.SetActive(false);

            } else {
                m_AffixList.GetChild(i).FindChild("Sprite").GetComponent<UISprite>().spriteName = "UI_dikuang_012";
                m_AffixList.GetChild(i).FindChild("Frame").GetComponent<UISprite>().spriteName = "UI_dikuang_013";
                m_AffixList.GetChild(i).FindChild("Count").GetComponent<UILabel>().text = string.Empty;
            }
        }

        // Drops the highlight so the next ReadOnClick does not try to clear a destroyed row.
        m_ChangSelect = null;
        SetMoney();
    }
    /// <summary>
    /// 自动删除6天前的邮件
    /// </summary>
    /// <param name="create">邮件创建时间</param>
    /// <returns>大于0是没过期</returns>
    public int TimeCountBack(System.DateTime create) {
        // Counts days from the player's login time, not the current time. Both values go through
        // the same server-to-client conversion, and only calendar dates are compared.
        long clienCreateTild = GameDataCenter.GetInstance().userLoginData.time;
        clienCreateTild = AppUtility.GlobolFun.GetInstance().SeverTimeToClientTime(clienCreateTild);
        System.DateTime dt = new System.DateTime(clienCreateTild);
        // The result is 7 minus the days passed. Example: created on the 3rd and logged in on the
        // 8th gives 7 − 5 = 2, and a result of 0 or less hides the mail in Inist.
        return 7 - (dt.Date - create.Date).Days;
    }
}
