/*
 * Drives a handbook screen. LoadObject hides the panel and asks BundleMgr for the HandBookItem
 * prefab, and the load callback stores that prefab in m_objList and calls show. The first show
 * looks up child labels, builds the HandBook panel and hooks the back button. Every show then
 * refreshes the gold and money labels, slides the title and right panel, and refreshes pets and
 * highlights. hide runs the slides in reverse, clears the highlight state and unloads both
 * bundles.
 */
using UnityEngine;
using GameEvent;
using GameLogical;
using common;
using System.Collections.Generic;
using MGResouce;
using MuscClip;
public class HandBookUI : UIBass
{
    public HandBook m_Handbook;    

    /// <summary>
    /// 界面的集合
    /// </summary>
    public Dictionary<string, UIParent> m_HandbookUIDictionary;

    UILabel m_Money;
    UILabel m_Token;

    Transform title;
    Transform rightObj;

    public override void LoadObject()
    {
        gameObject.SetActive(false);
        base.LoadObject();
        // m_objList is created only if it is still null after the base call, so an existing
        // collection is kept.
        if (m_objList == null)
        {
            m_objList = new Dictionary<string, Object>();
        }

        LoadUIData loadData = new LoadUIData();
        loadData.packName = "IllustratedHandbook";
        loadData.LoadUICallBack = new LoadUIData.LoadUIObj(LoadChildObj);
        loadData.name = "HandBookItem";
        BundleMgr.Instance.LoadUI(loadData);
    }
    public void LoadChildObj(object ob)
    {
        // Entries are keyed by the load request's name, so a second callback with the same name
        // makes Dictionary.Add throw.
        m_objList.Add(((LoadUIData)ob).name, (((LoadUIData)ob).ob as GameObject));
        show();
    }

    public override void show()
    {
        // A null m_Handbook marks the first show, so lookups, the dictionary and the back-button
        // handler are set up once and the click handler is never added twice.
        if (m_Handbook == null)
        {
            m_Money = transform.FindChild("Static/Top/Money").GetComponent<UILabel>();
            m_Token = transform.FindChild("Static/Top/Token").GetComponent<UILabel>();

            m_Handbook = new HandBook(transform.FindChild("HandBook"));

            m_HandbookUIDictionary = new Dictionary<string, UIParent>();
            m_HandbookUIDictionary.Add("Handbook", m_Handbook);

            title = transform.FindChild("Static/Top");
            rightObj = transform.FindChild("HandBook");

            UIEventListener.Get(transform.FindChild("Static/Top/Back").gameObject).onClick += OnReturnButtonClicked;

            m_Handbook.show();
        }
        // The labels are refreshed on every show, not only the first one.
        m_Money.text = GameDataCenter.GetInstance().playerData.gold.ToString() ;
        m_Token.text = GameDataCenter.GetInstance().playerData.money.ToString();


        base.show();
        base.ShowMove(title);
        // show and hide use mirrored positions: show places the panel at the origin and passes
        // (900,0,0) to ObjMove, hide does the reverse, and both take 0.2 seconds.
        rightObj.localPosition = Vector3.zero;
        ObjMove(rightObj, new Vector3(900, 0, 0), 0.2f, false);

       
        m_Handbook.ShowPet();
        // Highlights come from the data center's HanbookLightList and are applied through the
        // global g_HandbookUI reference.
        gameGlobal.g_HandbookUI.m_Handbook.GetLight(GameDataCenter.GetInstance().HanbookLightList);
    }

    public override void hide()
    {
        
        base.hideMove(title);
        rightObj.localPosition = new Vector3(900, 0, 0);
        ObjMove(rightObj, Vector3.zero, 0.2f, false);
        // Clears the highlight lists and zeroes their counters, so the next show starts with no
        // lights left from this visit.
        gameGlobal.g_HandbookUI.m_Handbook.m_petSkilllight.Clear();
        gameGlobal.g_HandbookUI.m_Handbook.m_petlight.Clear();
        gameGlobal.g_HandbookUI.m_Handbook.m_petLightcCount = 0;
        gameGlobal.g_HandbookUI.m_Handbook.m_petSkillLightCount = 0;

        base.hide();

        // Both bundles are unloaded after base.hide has run.
        BundleMgr.Instance.UnloadBundle("IllustratedHandbook", "IllustratedHandbook");
        BundleMgr.Instance.UnloadBundle("IllustratedHandbook", "HandBookItem");

    }

    public void Update()
    {
        // Called every frame so gameGlobal.ExitToMainPage can act on this UI.
        gameGlobal.ExitToMainPage(this);
    }

    #region --按钮功能--

    // ---------------------------------------------------------------
    /// <summary>
    /// 返回 按钮
    /// </summary>
    /// <param name="go"></param>
    private void OnReturnButtonClicked(GameObject go)
    {
        MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);

        // After the sound and click effect, control passes to gameGlobal.gRecruitPetUI.
        gameGlobal.gRecruitPetUI();
    }

    #endregion
}
