/*
 * Controls the formation screen, where pets are placed into six seats for either a PVE or a PVP
 * lineup. Init finds the child panels, creates the seat controller, tab buttons, formation data
 * and pet list, and wires every click handler. show then resets to PVE, reloads formation data and
 * redraws seats and list, so Init must run before show. The tab buttons and the Return and
 * Describe buttons call SendSaveData with 0 for PVE and 1 for PVP. Return then navigates away. The
 * other formation classes reach this screen through gameGlobal.g_FormationUI, reading GetState,
 * m_isLock, m_Formationdata and m_petCtronl.
 */
using UnityEngine;
using System.Collections.Generic;
using MGResouce;
using common;
using MuscClip;
using System;
using GameLogical.Guide;
using GameLogical;
using GameLogical.GameEnitity;

public class FormationUI : UIBass 
{
    private Transform title;
    private Transform right;
    private Transform left;
    private Transform bottom;

    private FormTypeButton m_typeButton;
    private FormationState m_CurState;
    public FormationData m_Formationdata;
    public FormationPetCtronl m_petCtronl;

	public PVXSelectUI m_selectUI;
    public bool m_isLock;
	public GameObject m_effect;
	/// <summary>
	/// Child objects keyed by LoadUIData.name; Dictionary.Add throws if the same name arrives
	/// twice.
	/// </summary>
	public Dictionary<string,object> m_objlist;
	/// <summary>
	/// Counts LoadChildObj calls; only the second one triggers Init and show.
	/// </summary>
	private int LoadNum = 0;
	/// <summary>
	/// Set when Return starts leaving, so further Return clicks are ignored until it is cleared.
	/// </summary>
	bool close = false;
	/// <summary>
	/// The dictionary is created before Init so LoadChildObj can add to it. After showing, a guide
	/// check message is posted while a guide is active, or, with no active guide, when curGuide is
	/// 1900 or 2400.
	/// </summary>
	public override void LoadObject ()
	{
		base.LoadObject ();
	
		if(m_objlist == null)
		{
			m_objlist = new Dictionary<string,object>();
		}

		Init();

		show ();

        if (NewPlayerGuide.isGuide)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
        if (!NewPlayerGuide.isGuide && NewPlayerGuide.curGuide == 1900)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }

        if (!NewPlayerGuide.isGuide && NewPlayerGuide.curGuide == 2400)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
	}

	/// <summary>
	/// Every call stores the loaded object. The second call also runs Init and show; any later
	/// calls only store.
	/// </summary>
	public void LoadChildObj(object ob)
	{
		this.LoadNum ++;

		if(this.LoadNum == 2)
		{
			m_objlist.Add(((LoadUIData)ob).name,((LoadUIData)ob).ob);

			Init();
			this.show ();
		}else
		{
			m_objlist.Add(((LoadUIData)ob).name,((LoadUIData)ob).ob);	
		}
	}

	/// <summary>
	/// Seat 4 is locked when the player's level is below the level in min-level row 20. For
	/// example, a row level of 15 and player level 14 give m_isLock true. A missing selectEffect
	/// resource is only logged, so m_effect can stay null.
	/// </summary>
	public void Init()
	{
        title = transform.FindChild("title");
		right = transform.FindChild("Mainfram");
		left = transform.FindChild("TypeButton");

        m_petCtronl = new FormationPetCtronl();
        m_typeButton = new FormTypeButton();

        m_Formationdata = new FormationData();
        m_selectUI = transform.FindChild("PVXSelectUI").GetComponent<PVXSelectUI>();

        MinLevelMoudleData data = fileMgr.GetInstance().GetData(20, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;

        m_isLock = GameDataCenter.GetInstance().playerData.lv >= data.level ?false : true;

        m_selectUI.Init();
        m_typeButton.Init(transform.FindChild("TypeButton/PVEButton").gameObject, transform.FindChild("TypeButton/PVPButton").gameObject);
        m_petCtronl.Init(transform.FindChild("Mainfram/Pet/PetList"));

		
		UIEventListener.Get(transform.FindChild("title/Return").gameObject).onClick += ButtonClick;
		UIEventListener.Get(transform.FindChild("TypeButton/PVEButton").gameObject).onClick += TypeButton;
		UIEventListener.Get(transform.FindChild("TypeButton/PVPButton").gameObject).onClick += TypeButton;
		UIEventListener.Get(transform.FindChild("Bottom/DescribeButton").gameObject).onClick += ButtonClick;
		UIEventListener.Get(transform.FindChild("Bottom/SortButton").gameObject).onClick += ButtonClick;

		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem1").gameObject).onClick += PetCliCk;
		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem2").gameObject).onClick += PetCliCk;
		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem3").gameObject).onClick += PetCliCk;
		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem4").gameObject).onClick += PetCliCk;
		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem5").gameObject).onClick += PetCliCk;
		UIEventListener.Get(transform.FindChild("Mainfram/Pet/PetList/PetItem6").gameObject).onClick += PetCliCk;

		m_effect = gameGlobal.g_rescoureMgr.GetGameObjectResource("selectEffect");
		if(m_effect == null )
		{
			debug.GetInstance().Error("load resoure selectEffect error!");
		}
    }

	/// <summary>
	/// m_isLock is recomputed here because the player's level can rise between Init and a later
	/// show. Every show starts in PVE. m_Formationdata.Init runs before GetPetData so the seats
	/// draw fresh data.
	/// </summary>
	public override void show ()
	{
        MinLevelMoudleData data = fileMgr.GetInstance().GetData(20, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
        m_isLock = GameDataCenter.GetInstance().playerData.lv >= data.level ? false:true;

        if (gameGlobal.g_AchieveTips != null)
        {
            gameGlobal.g_AchieveTips.hide();
        }
        base.show();
		m_CurState = FormationState.PVE;

		// The buttons are redrawn after m_CurState is set, so the PVE tab shows as active.
		m_typeButton.ShowButton();

		m_Formationdata.Init();

        m_petCtronl.ShowPet(m_Formationdata.GetPetData());

		m_petCtronl.UpdatePetFightPower();

	
		gameGlobal.g_FormationUI.m_selectUI.ShowChoice();
	}

	/// <summary>
	/// The right panel slides to x 320 and the left panel to x -660 over 0.2 s. The title moves up
	/// to y 100, and when it finishes, "Hide" is invoked on this object. The selected pet is copied
	/// into CurRecruitSelectPet for the recruit screen.
	/// </summary>
	public override void hide ()
	{
		BundleMgr.Instance.UnloadBundle("FormationUI", "FormationUI");
		
		
        iTween.MoveTo(right.gameObject, iTween.Hash("x", 320, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.2f));
		iTween.MoveTo(left.gameObject, iTween.Hash("x", -660, "islocal", true, "easetype", iTween.EaseType.linear, "time", 0.2f));
        iTween.MoveTo(title.gameObject, iTween.Hash("y", 100f, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "Hide"));
		
		GameDataCenter.GetInstance().CurRecruitSelectPet = m_petCtronl.m_curSelectPet;
        base.hide();
	}

	/// <summary>
	/// Switching runs only when CheckPetFightIsNull is false; otherwise tip 99 is shown. The sound
	/// and click effect play in both cases.
	/// </summary>
	void TypeButton(GameObject ob)
	{
        bool change = false;
        if (!m_Formationdata.CheckPetFightIsNull())
        {
            if (ob.name.Equals("PVEButton"))
            {
                if (m_CurState != FormationState.PVE)
                {
                    m_CurState = FormationState.PVE;
                    // Saves the lineup being left: 1 is the PVP code here, as in the Return
                    // branch.
                    m_petCtronl.SendSaveData(1);
                    change = true;
                }
            }
            else if (ob.name.Equals("PVPButton"))
            {
                if (m_CurState != FormationState.PVP)
                {
                    m_CurState = FormationState.PVP;
                    // Saves the PVE lineup being left (code 0).
                    m_petCtronl.SendSaveData(0);
                    change = true;
                }
            }
            // A click on the tab that is already active leaves change false, so nothing reloads.
            if (change)
            {
                m_typeButton.ShowButton();
                m_Formationdata.Init();
                m_petCtronl.ShowPet(m_Formationdata.GetPetData());
            }
        }
        else
        {
            gameGlobal.g_tipOneButtom.ShowById(99);
        }
		MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.TagSound);

		gameGlobal.ClickEffect(ob);
	}

	void ButtonClick(GameObject ob)
	{
		// Proceeds if either check returns false. If both return true, close is cleared so the
		// user can retry after tip 99.
		if (ob.name.Equals("Return"))
		{	
			if(close)
			{
				return;
			}
			close = true;
            if (!m_Formationdata.CheckPetFightIsNull() || !m_Formationdata.CechkChuZhanisNull())
			{
		       if (m_CurState == FormationState.PVE)
		       {
				   m_petCtronl.SendSaveData(0);

		       }
		       else if (m_CurState == FormationState.PVP)
		       {
				    m_petCtronl.SendSaveData(1);
		       }
			   
               // BeforeShowRecruit 0 returns to the main page and 1 to the level points screen.
               // Any other value saves without navigating and leaves close set.
               if (GameDataCenter.GetInstance().BeforeShowRecruit == 0)
               {
                   gameGlobal.GameMainShow();
               }
               else if (GameDataCenter.GetInstance().BeforeShowRecruit == 1)
               {
                   gameGlobal.gLevelPoints();
               }


           }
            else
            {
                close = false;
                gameGlobal.g_tipOneButtom.ShowById(99);
            }
		    MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        }
		else if (ob.name.Equals("DescribeButton"))
		{
			// Shows the description first, then saves the current mode's lineup.
			m_petCtronl.ShowPetDescribe();
			
			if (m_CurState == FormationState.PVE)
			{
				m_petCtronl.SendSaveData(0);
			}
			else if (m_CurState == FormationState.PVP)
			{
				m_petCtronl.SendSaveData(1);
			}
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);

		}
		else if (ob.name.Equals("SortButton"))
		{
			// The sort panel reports its result through m_callBackFun, which feeds SortCallback
			// and the pet list.
			gameGlobal.InitSortPetPanel();
			
			GameDataCenter.GetInstance().m_callBackFun = this.SortCallback;
            MusicClipMgr.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);

		}
		
		gameGlobal.ClickEffect(ob);
	}

	void SortCallback(List<PetBaseInfoDto> petList)
	{
		gameGlobal.g_FormationUI.m_selectUI.ShowSortPet(petList);
	}

    /// <summary>
    /// ExitToMainPage is given this screen on every frame.
    /// </summary>
    void Update()
    {
		gameGlobal.ExitToMainPage(this);
    }

    /// <summary>
    /// Seats 1 to 3 are always selectable. Seat 4 needs m_isLock false, and seats 5 and 6 need the
    /// levels in min-level rows 30 and 31. A click on a locked seat selects nothing, but the guide
    /// message is still posted.
    /// </summary>
    void PetCliCk(GameObject go)
    {
        MinLevelMoudleData data = fileMgr.GetInstance().GetData(20, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
        if (go.name.Equals("PetItem1"))
        {
            m_petCtronl.SetCurSelectPetSeat(0);
        }
        else if (go.name.Equals("PetItem2"))
        {
            m_petCtronl.SetCurSelectPetSeat(1);
        }
        else if (go.name.Equals("PetItem3"))
        {
            m_petCtronl.SetCurSelectPetSeat(2);
        }
        else if (go.name.Equals("PetItem4"))
        {
            if (!m_isLock)
            {
                m_petCtronl.SetCurSelectPetSeat(3);
            }
        }
        else if (go.name.Equals("PetItem5"))
        {
            data = fileMgr.GetInstance().GetData(30, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
            if (GameDataCenter.GetInstance().playerData.lv >= data.level)
            {
                m_petCtronl.SetCurSelectPetSeat(4);
            }
        }
        else if (go.name.Equals("PetItem6"))
        {
            data = fileMgr.GetInstance().GetData(31, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;
            if (GameDataCenter.GetInstance().playerData.lv >= data.level)
            {
                m_petCtronl.SetCurSelectPetSeat(5);
            }
        }

        if (NewPlayerGuide.isGuide)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
    }

    public FormationState GetState()
    {
        return m_CurState;
    }

    /// <summary>
    /// Removes the Bottom/ChoiceEffect object if it exists, then re-highlights the selected pet
    /// card.
    /// </summary>
    public void ClearChioceEffect()
    {
        Transform trans = transform.FindChild("Bottom/ChoiceEffect");
        if (trans != null)
        {
            GameObject.Destroy(trans.gameObject);
        }

        m_selectUI.ShowChoice();
    }
}
