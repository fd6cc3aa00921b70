/*
 * Runs the character-creation page. LoadObject hands over to show. show records the page history
 * and hides the loading page. It also wires the two profession buttons, the random-name button and
 * the start button, and preselects button "B". ChoiceOnclick keeps m_Index and the visible
 * character model in step with the chosen profession. RandomName writes into m_Input. StarOnClick
 * reads both m_Input and m_Index to build and send the create-player message. hide unloads the
 * page's asset bundle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogical;
using GameMessgeHandle;
using GameLogical.Guide;
using MuscClip;
using common;

/**
 * \addtogroup CSharp
 * @{
 */
public class NewCreatPlayer : UIBass
{
    private Transform m_BtnParent;
    private UIInput m_Input;//创建角色名字输入框
    private string ShowLable;
    private Transform m_BtnStart;
    private Transform m_currentBtn;//当前显示角色btn
    private int m_Index;
    private Vector3 m_TempVec;
    private Vector3 m_TempPos;
    private Transform m_Btn;//按钮lable
    private Transform m_Lable;
    private int m_depth;
    private List<Vector3> Pos;//位置集合
    private Vector3 LPos;//lable的初始位置
    /// <summary>
    /// The object is kept inactive during base loading and only becomes active once show runs.
    /// </summary>
    public override void LoadObject()
    {
        this.gameObject.SetActive(false);
        base.LoadObject();
        show();
    }
    public override void show()
    {
        gameGlobal.g_lastPage = gameGlobal.g_curPage;
        gameGlobal.g_curPage = this;
        this.gameObject.SetActive(true);
        if (gameGlobal.gLoadingPage != null)
        {
            gameGlobal.gLoadingPage.hideScene();
        }
        m_TempVec = new Vector3(0, 0, 1);
        m_TempPos = new Vector3(12, 0, 0);
        m_BtnParent = transform.FindChild("Buttons");
        Pos = new List<Vector3>();
        LPos = new Vector3(-427.3268f, -243.7574f, 0);
        // Both profession buttons share ChoiceOnclick, which tells them apart by the clicked
        // GameObject's name. Each call to show adds these listeners again with +=.
        UIEventListener.Get(m_BtnParent.FindChild("G").gameObject).onClick += ChoiceOnclick;
        UIEventListener.Get(m_BtnParent.FindChild("B").gameObject).onClick += ChoiceOnclick;
        m_Input = transform.FindChild("Input").GetComponent<UIInput>();
        m_BtnStart = transform.FindChild("Button");
        UIEventListener.Get(transform.FindChild("NameE").gameObject).onClick += RandomName;
        UIEventListener.Get(m_BtnStart.gameObject).onClick += StarOnClick;
        // m_currentBtn is still null here, so the else branch runs: it shows child "CB" and sets
        // m_Index to 5.
        ChoiceOnclick(m_BtnParent.FindChild("B").gameObject);
        if (gameGlobal.gLoadingPage != null)
        {
            gameGlobal.gLoadingPage.hide();
        }
    }
    //返回区服页1168方法
    private void BackServerList(GameObject go)
    {
        hide();
        MGResouce.LoadUIData m_LoadUi = new MGResouce.LoadUIData();
    }
    /// <summary>
    /// 随机角色名字
    /// </summary>
    /// <param name="go"></param>
    public void RandomName(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        int count = fileMgr.GetInstance().NameCsvData.dataDic.Count;
        float RTime = Time.time;
        // The int overload of Random.Range excludes its maximum, so Index falls in 1..count.
        int Index = UnityEngine.Random.Range(1, count + 1);           //随机大随机数种子							
        int midLen = UnityEngine.Random.Range(1, 5);					//随机作为偏移量							
        int endLen = midLen + 1;										//偏移量							
        GameLogical.NameMoudleData tempa = (GameLogical.NameMoudleData)fileMgr.GetInstance().GetData(Index, CsvType.CSV_TYPE_NAME);
        while (tempa.A == string.Empty)
        {
            // Integer division shrinks Index on every pass while it is positive. For example, with
            // Index 10, midLen 3 and endLen 4, it steps 10 → 7 → 5 → 3 → 2 → 1 until a row with a
            // non-empty A is found.
            Index = Index * midLen / endLen;
            tempa = (GameLogical.NameMoudleData)fileMgr.GetInstance().GetData(Index, CsvType.CSV_TYPE_NAME);
        }
        Index = UnityEngine.Random.Range(1, count + 1);
        GameLogical.NameMoudleData tempb = (GameLogical.NameMoudleData)fileMgr.GetInstance().GetData(Index, CsvType.CSV_TYPE_NAME);
        while (tempb.B == string.Empty)
        {
            Index = Index * midLen / endLen;
            tempb = (GameLogical.NameMoudleData)fileMgr.GetInstance().GetData(Index, CsvType.CSV_TYPE_NAME);
        }
        // Only tempb is redrawn, fully at random, until the combined name is at most 6 characters.
        // tempa stays fixed.
        while (tempa.A.Length + tempb.B.Length > 6)
        {
            Index = UnityEngine.Random.Range(1, count + 1);
            tempb = (GameLogical.NameMoudleData)fileMgr.GetInstance().GetData(Index, CsvType.CSV_TYPE_NAME);
        }
        m_Input.value = tempa.A + tempb.B;
    }
    /// <summary>
    /// 选择角色职业
    /// </summary>
    /// <param name="go"></param>
    public void ChoiceOnclick(GameObject go)
    {
        if (m_currentBtn != null)
        {
            // Clicking the already-selected profession does nothing, not even the click sound.
            if (go.name == m_currentBtn.name)//如果点击的还是当前选中的则返回
            {
                return;
            }
            m_currentBtn.gameObject.SetActive(false);//将当前角色隐藏
            // The character model is a sibling named "C" plus the button name, for example "CG"
            // for button "G".
            m_currentBtn = go.transform.parent.FindChild("C" + go.name);//初始化当前角色
            m_currentBtn.gameObject.SetActive(true);//将当前角色显示出来
            if (go.name == "G")
            {
                m_Index = 4;//普通职业序号
            }
            else
            {
                m_Index = 5;//快速职业的序号
            }
            MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        }
        else
        {
            m_currentBtn = go.transform.parent.FindChild("C" + go.name);//初始化当前角色
            m_currentBtn.gameObject.SetActive(true);
            m_Index = 5; //初始化现实快速战士
        }
    }
    /// <summary>
    /// 点击开始按钮
    /// </summary>
    /// <param name="go"></param>
    public void StarOnClick(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        if (m_Input.value != string.Empty && m_Input.value != null)
        {
            CreatePlayer createPlayer = new CreatePlayer();
            createPlayer.name = m_Input.value;                //获取输入框名字
            // m_Index is either 4 or 5. With 5, image is 11005 and 5 % 2 is 1, so createPlayer.sex
            // becomes 0. With 4, image is 11004 and sex becomes 1.
            createPlayer.image = m_Index + 11000;             //获取角色的索引加上11000表示某个职业
            int sex = m_Index % 2;
            //性别 0是男，1是女
            if (sex == 0)
                createPlayer.sex = 1;
            else
                createPlayer.sex = 0;
            createPlayer.flag = "PP";
            // The message is sent only when the name box is non-empty; the struct is converted to
            // a dictionary for sending.
            main.SendNetMessage(LoginMessageRegister.COMMON_CREATE_PLAYER, createPlayer.structToDic());
        }
    }
    public override void hide()
    {
        base.hide();
        // The bundle is unloaded after base.hide has run.
        MGResouce.BundleMgr.Instance.UnloadBundle("NewPlayerCreat","NewPlayerCreat");
    }
}

/** @}*/
