/*
 * Drives a VIP panel that previews the benefits and rewards of one VIP level at a time. Inist
 * caches the child labels and buttons, attaches the click handlers once, and creates three
 * reusable icon objects for each reward row. SetVip reads the player's level and total charge from
 * GameDataCenter, fills the top labels and calls SetData, which renders the level held in
 * m_ViewVip from the VIP CSV rows. The arrow buttons step m_ViewVip and redraw. The claim buttons
 * send network messages, and ReceiveFL and ReceiveLB apply the claimed state to both the buttons
 * and the cached vipDto flags. Inist must run before SetVip, because SetData uses every field it
 * sets.
 */
using UnityEngine;
using System;
using GameLogical;
using common;
using GameMessgeHandle;

public class VIP : UIBass
{
	/// <summary>
	/// 最上面的文本
	/// </summary>
	private UILabel TopVip;

	/// <summary>
	/// 左边的文本
	/// </summary>
	private UILabel LeftVip;
	
	/// <summary>
	/// 底部的文本
	/// </summary>
	private UILabel BotVip;
	
	/// <summary>
	/// 下一个VIP
	/// </summary>
	private UILabel NextVip;
	
	/// <summary>
	/// 需要充值的金额数
	/// </summary>
	private UILabel MoreCharge;
	
	/// <summary>
	/// 总共充值的金额
	/// </summary>
	private UILabel AllCharge;
	
	/// <summary>
	/// 描述
	/// </summary>
	private UILabel Description;
	
	/// <summary>
	/// VIP中最大等级
	/// </summary>
	private int MaxVip;
	
	/// <summary>
	/// 玩家当前VIP等级
	/// </summary>
	private int m_NowVip;
	
	/// <summary>
	/// 需要预览的VIP等级
	/// </summary>
	private int m_ViewVip;
	
	/// <summary>
	/// 下一个VIP等级
	/// </summary>
	private int m_NextVip;

	/// <summary>
	/// 每日福利物品的父物体
	/// </summary>
	private Transform FLParent;
	
	/// <summary>
	/// 等级奖励物品的父物体
	/// </summary>
	private Transform LBParent;

    /// <summary>
    /// Three slots per reward row; slot i sits under the child named i.ToString() of FLParent or
    /// LBParent, so each reward string can list at most three ids.
    /// </summary>
    private GameObject[] m_FLGo = new GameObject[3];
    private GameObject[] m_LBGo = new GameObject[3];
	/// <summary>
	/// 左侧按钮
	/// </summary>
	private Transform LeftBtn;
	
	/// <summary>
	/// 右侧按钮
	/// </summary>
	private Transform RightBtn;
	
	/// <summary>
	/// 底部隐藏的部分，为了隐藏图片更干净
	/// </summary>
	private Transform TopHide;
	
	/// <summary>
	/// 领取每日福利
	/// </summary>
	private Transform GetFLBtn;
	
	/// <summary>
	/// 领取每等级福利
	/// </summary>
	private Transform GetLBBtn;

    /// <summary>
    /// The atlas of the shared item prefab's Sprite, used for the two special reward ids that have
    /// fixed sprite names.
    /// </summary>
    private UIAtlas ItemAtlas;

    /// <summary>
    /// CSV row 0, whose Type fields hold the benefit names printed in front of each level's values
    /// in the description.
    /// </summary>
    private VIPMoudleData nameVipData;

    /// <summary>
    /// CSV row of the next level, read only for the amount still to be charged.
    /// </summary>
    private VIPMoudleData nextVipData;

    /// <summary>
    /// Number of slots SetData filled in each row the last time it ran; ReceiveFL and ReceiveLB
    /// show claim markers on just that many slots.
    /// </summary>
    private int m_tempFLCount;
    private int m_tempLBCount;
	#region 创建初始化界面
	
	#region 方法
    /// <summary>
    /// Guards the handler registration so that calling Inist again does not add each handler a
    /// second time, which would make one click fire twice; the child lookups still repeat on every
    /// call.
    /// </summary>
    bool isInist = false;
	public void Inist()
	{
		TopVip = transform.FindChild("vipNum1").GetComponent<UILabel>();
		LeftVip = transform.FindChild("vipNum2").GetComponent<UILabel>();
		BotVip = transform.FindChild("Nvip").GetComponent<UILabel>();
		NextVip = transform.FindChild("Top/NVIPnum").GetComponent<UILabel>();
		MoreCharge = transform.FindChild("Top/MoreNum").GetComponent<UILabel>();
		AllCharge = transform.FindChild("Allnum").GetComponent<UILabel>();
		Description = transform.FindChild("Des").GetComponent<UILabel>();
		TopHide = transform.FindChild("Top");
		GetFLBtn = transform.FindChild("GetFL");
		GetLBBtn = transform.FindChild("GetLB");
		FLParent = transform.FindChild("Object1");
        LBParent = transform.FindChild("Object2");
        LeftBtn = transform.FindChild("Left");
        RightBtn = transform.FindChild("Ringht");
        if (isInist == false)
        {
            UIEventListener.Get(transform.FindChild("Charge").gameObject).onClick += ChargeOnclick;
            UIEventListener.Get(LeftBtn.gameObject).onClick += LeftOnclick;
            UIEventListener.Get(RightBtn.gameObject).onClick += RightOnclick;
            UIEventListener.Get(GetFLBtn.gameObject).onClick += GetFLOnclick;
            UIEventListener.Get(GetLBBtn.gameObject).onClick += GetLBOnclick;
        }
		// The top level is fixed at 5, matching OpenLv's scan of rows 1 through 5.
		MaxVip = 5;
        nameVipData = (VIPMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(0, CsvType.CSV_TYPE_VIP);
        isInist = true;

        ItemAtlas = gameGlobal.g_IconData.CommonObjectItem.transform.FindChild("Sprite").GetComponent<UISprite>().atlas;

        // Only empty slots are instantiated, so repeated Inist calls reuse the objects from the
        // first call.
        for (int i = 0; i < 3; i++)
        {
            if (m_FLGo[i] == null)
            {
                m_FLGo[i] = (GameObject)GameObject.Instantiate(gameGlobal.g_IconData.CommonObjectItem); //创建VIP福利的对象，防止点击和设置时从背包里删除
                m_FLGo[i].transform.parent = FLParent.FindChild(i.ToString()); ;
                m_FLGo[i].name = i.ToString();
                // The offset of i * 110 lasts only until SetData, which moves each slot to zero
                // inside its own parent.
                m_FLGo[i].transform.localPosition = new Vector3(i * 110, 0, 0);
                m_FLGo[i].transform.localScale = Vector3.one;
                // tipsClick decides what to show from the object's name, which stays "0" to "2"
                // until SetData renames it to the reward id.
                UIEventListener.Get(m_FLGo[i]).onClick += tipsClick;
            }
        }

        for (int i = 0; i < 3; i++)
        {
            if (m_LBGo[i] == null)
            {
                m_LBGo[i] = (GameObject)GameObject.Instantiate(gameGlobal.g_IconData.CommonObjectItem); //创建VIP福利的对象，防止点击和设置时从背包里删除
                m_LBGo[i].transform.parent = LBParent.FindChild(i.ToString()); ;
                m_LBGo[i].name = i.ToString();
                m_LBGo[i].transform.localPosition = new Vector3(i * 110, 0, 0);
                m_LBGo[i].transform.localScale = Vector3.one;
                UIEventListener.Get(m_LBGo[i]).onClick += tipsClick;
            }
        }
	}

	
	/// <summary>
	/// 设置VIP等级 
	/// </summary>
	public void SetVip()
	{
		// Level 0 has no level of its own to preview, so the view opens at level 1. For example,
		// level 0 gives view 1 and next 1, level 3 gives view 3 and next 4, and level 5 gives view
		// 5 and next 5.
		m_NowVip = AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lv;
        if (m_NowVip == 0)
            m_ViewVip = 1;
        else
            m_ViewVip = m_NowVip;

        if (m_NowVip == MaxVip)
            m_NextVip = MaxVip;
        else
            m_NextVip = m_NowVip + 1;

        nextVipData = (VIPMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_NextVip, CsvType.CSV_TYPE_VIP);

        TopVip.text = m_NowVip.ToString();
        // The remaining charge is the next level's AllMoney minus money already charged, e.g. 500
        // - 320 shows "180" with the "Top" block visible; zero or less shows "0" and hides that
        // block.
        if ((nextVipData.AllMoney - AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.money) > 0)
        {
            MoreCharge.text = (nextVipData.AllMoney - AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.money).ToString(); //下级VIP的充值金额
            TopHide.gameObject.SetActive(true);
        }
        else
        {
            MoreCharge.text = "0";
            TopHide.gameObject.SetActive(false);
        }
        NextVip.text = m_NextVip.ToString();


        // The panel is activated only after SetData has filled it.
        SetData();
        gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 设置数据
	/// </summary>
    private void SetData()
    {
        // Hiding the left arrow at 1 and the right arrow at MaxVip is what keeps LeftOnclick and
        // RightOnclick, which do no bounds checks, within 1..MaxVip.
        if (m_ViewVip == 1)
            LeftBtn.gameObject.SetActive(false);
        else
            LeftBtn.gameObject.SetActive(true);

        if (m_ViewVip == MaxVip)
            RightBtn.gameObject.SetActive(false);
        else
            RightBtn.gameObject.SetActive(true); //根据需要预览的VIP设置两侧箭头的显示和隐藏

        VIPMoudleData vipData = (VIPMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_ViewVip, CsvType.CSV_TYPE_VIP);
        LeftVip.text = m_ViewVip.ToString();
        BotVip.text = m_ViewVip.ToString();
        AllCharge.text = vipData.AllMoney.ToString();

        // Builds a numbered list from the benefit fields. Each Type field not equal to "0" adds a
        // line "n.name value", so if only Type1 and Type3 are set, the lines are numbered 1 and 2
        // with no gap. Type9 never appears in the text.
        int i = 0;
        string content = string.Empty;
        if (vipData.Type1 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type1 + " " + vipData.Type1 + "\n";
        }
        if (vipData.Type2 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type2 + " " + vipData.Type2 + "\n";
        }
        if (vipData.Type3 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type3 + " " + vipData.Type3 + "\n";
        }
        if (vipData.Type4 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type4 + " " + vipData.Type4 + "\n";
        }
        if (vipData.Type5 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type5 + " " + vipData.Type5 + "\n";
        }
        if (vipData.Type6 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type6 + " " + vipData.Type6 + "\n";
        }
        // Types 7 and 8 are flags rather than values: their line, with no value, appears only on
        // the first level where OpenLv finds the flag set to "1".
        if (OpenLv(7) == vipData.vipLv)
        {
            i++;
            content = content + i + "." + nameVipData.Type7 + "\n";
        }
        if (OpenLv(8) == vipData.vipLv)
        {
            i++;
            content = content + i + "." + nameVipData.Type8 + "\n";
        }
        if (vipData.Type10 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type10 + " " + vipData.Type10 + "\n";
        }
        if (vipData.Type11 != "0")
        {
            i++;
            content = content + i + "." + nameVipData.Type11 + " " + vipData.Type11 + "\n";
        }
        Description.text = content;

        //奖励物品的设置
        string[] type1 = vipData.DayReward.Split('#');
        // Count entries pair with reward ids by index, so both '#'-separated lists must have the
        // same order.
        string[] count1 = vipData.DayCount.Split('#');
        string[] type2 = vipData.LvReward.Split('#');
        string[] count2 = vipData.LvCount.Split('#');

        PetMoudleData petData;
        ItemMoudleData itemData;
        UIAtlas tempAtlas;
        string spriteName;

        i = 0;
        // The loop ends at the first empty element, which a trailing '#' produces. For example,
        // "101#102#" splits into "101", "102" and "" and fills slots 0 and 1. The string needs
        // that empty element before index 3, or the slot index runs past the three-slot array.
        for (i = 0; type1[i] != string.Empty; i++)
        {
            FLParent.FindChild(i.ToString()).gameObject.SetActive(true);
            m_FLGo[i].transform.localPosition = Vector3.zero;
            m_FLGo[i].transform.localScale = Vector3.one;  
            // A five-character id is looked up as a pet, and an id containing "9001" or "9002"
            // gets a fixed sprite with a quality-5 frame. Every other id is parsed as an item id.
            if (type1[i].Length == 5)
            {
                petData = (PetMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(type1[i]), CsvType.CSV_TYPE_PET); //配置的物品是宠物，根据宠物取图片
                gameGlobal.g_IconData.GetData(IconType.Pet, petData.ID, out tempAtlas, out spriteName);
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_FLGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), petData.quality);
            }
            else if (type1[i].Contains("9001"))
            {
                tempAtlas = ItemAtlas;
                spriteName = "UI_qiandao_001";
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_FLGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), 5);
            }
            else if (type1[i].Contains("9002"))
            {
                tempAtlas = ItemAtlas;
                spriteName = "UI_qiandao_014";
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_FLGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), 5);
            }
            else
            {
                itemData = (ItemMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(type1[i]), CsvType.CSV_TYPE_ITEM); //配置的是物品，根据物品取图片
                gameGlobal.g_IconData.GetData(IconType.Item, itemData.ID, out tempAtlas, out spriteName);
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_FLGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), itemData.quality);
            }
            m_FLGo[i].transform.FindChild("Sprite").GetComponent<UISprite>().atlas = tempAtlas;
            m_FLGo[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = spriteName;

            m_FLGo[i].transform.FindChild("Count").GetComponent<UILabel>().text = count1[i];
            // The slot is renamed to its reward id so that tipsClick can choose the tip type from
            // the name.
            m_FLGo[i].name = type1[i];
            m_FLGo[i].SetActive(true);
        }

        // i now equals the number of filled slots; with two rewards, m_tempFLCount is 2 and the
        // loop below hides slot 2.
        m_tempFLCount = i;

        for (; i < 3; i++)
        {
            m_FLGo[i].SetActive(false);
        }


        i = 0;
        // Same filling as the daily row, using the level-reward lists and slots.
        for (i = 0; type2[i] != string.Empty; i++)
        {
            LBParent.FindChild(i.ToString()).gameObject.SetActive(true);
            m_LBGo[i].transform.localPosition = Vector3.zero;
            m_LBGo[i].transform.localScale = Vector3.one;
            if (type2[i].Length == 5)
            {
                petData = (PetMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(type2[i]), CsvType.CSV_TYPE_PET); //配置的物品是宠物，根据宠物取图片
                gameGlobal.g_IconData.GetData(IconType.Pet, petData.ID, out tempAtlas, out spriteName);
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_LBGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), petData.quality);
            }
            else if (type2[i].Contains("9001"))
            {
                tempAtlas = ItemAtlas;
                spriteName = "UI_qiandao_001";
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_LBGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), 5);
            }
            else if (type2[i].Contains("9002"))
            {
                tempAtlas = ItemAtlas;
                spriteName = "UI_qiandao_014";
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_LBGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), 5);
            }
            else
            {
                itemData = (ItemMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(int.Parse(type2[i]), CsvType.CSV_TYPE_ITEM); //配置的是物品，根据物品取图片
                gameGlobal.g_IconData.GetData(IconType.Item, itemData.ID, out tempAtlas, out spriteName);
                AppUtility.Singleton<GameDataCenter>.GetInstance().SetQualityFrame(m_LBGo[i].transform.FindChild("Frame").GetComponent<UISprite>(), itemData.quality);
            }
            m_LBGo[i].transform.FindChild("Sprite").GetComponent<UISprite>().atlas = tempAtlas;
            m_LBGo[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = spriteName;

            m_LBGo[i].transform.FindChild("Count").GetComponent<UILabel>().text = count2[i];
            m_LBGo[i].name = type2[i];
            m_LBGo[i].SetActive(true);
        }

        m_tempLBCount = i;

        for (; i < 3; i++)
        {
            m_LBGo[i].SetActive(false);
        }

        //可领取状态判断
        if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lv == m_ViewVip)
        {
            // On the player's own level, lvReward 0 means the level reward is still unclaimed: its
            // button is shown and enabled, and the daily button moves left to make room. The
            // "Sprite" child of each slot parent works as a claimed marker, so it is hidden here.
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lvReward == 0)
            {  //是否可领取等级奖励
                GetLBBtn.gameObject.SetActive(true);
                GetLBBtn.GetComponent<BoxCollider>().enabled = true;
                GetLBBtn.GetComponent<UISprite>().spriteName = "UI_anniu_023";
                GetFLBtn.transform.localPosition = new Vector3(125.55f, -257.17f, 0);

                for (i = 0; i < 3; i++)
                {
                    LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
                }

                // dayReward 0 means the daily reward can be claimed; otherwise the button is
                // greyed out and markers appear on the filled daily slots only.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.dayReward == 0)
                {
                    GetFLBtn.GetComponent<UISprite>().spriteName = "UI_anniu_023";
                    GetFLBtn.GetComponent<BoxCollider>().enabled = true;
                    for (i = 0; i < 3; i++)
                    {
                        FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
                    }
                }
                else
                {
                    GetFLBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
                    GetFLBtn.GetComponent<BoxCollider>().enabled = false;
                    for (i = 0; i < 3; i++)
                    {
                        FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(i < m_tempFLCount ? true : false);
                    }
                }
            }
            else
            {
                // Level reward already claimed: its button is hidden, the daily button moves back
                // to the centre, and markers show on the filled level slots.
                GetLBBtn.gameObject.SetActive(false);
                GetFLBtn.transform.localPosition = new Vector3(213.15f, -257.17f, 0);

                for (i = 0; i < 3; i++)
                {
                    LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(i < m_tempLBCount ? true : false);
                }

                if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.dayReward == 0)
                {
                    GetFLBtn.GetComponent<UISprite>().spriteName = "UI_anniu_023";
                    GetFLBtn.GetComponent<BoxCollider>().enabled = true;
                    for (i = 0; i < 3; i++)
                    {
                        FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
                    }
                }
                else
                {
                    GetFLBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
                    GetFLBtn.GetComponent<BoxCollider>().enabled = false;
                    for (i = 0; i < 3; i++)
                    {
                        FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(i < m_tempFLCount ? true : false);
                    }
                }
            }
        }
        else if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lv > m_ViewVip)
        {
            // Viewing a level below the player's own: the daily button is centred and disabled
            // with no markers. The level-slot markers follow the same lvReward flag as the
            // player's current level.
            GetFLBtn.transform.localPosition = new Vector3(213.15f, -257.17f, 0);
            GetFLBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            GetFLBtn.GetComponent<BoxCollider>().enabled = false;
            GetLBBtn.gameObject.SetActive(false);

            for (i = 0; i < 3; i++)
            {
                FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
            }

            if (AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lvReward == 0)
            {
                for (i = 0; i < 3; i++)
                {
                    LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
                }
            }
            else
            {
                for (i = 0; i < 3; i++)
                {
                    LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(i < m_tempLBCount ? true : false);
                }
            }
        }
        else
        {
            // Viewing a level above the player's own: both buttons are shown but greyed and
            // disabled, and no claimed markers appear.
            for (i = 0; i < 3; i++)
            {
                FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
            }
            GetFLBtn.transform.localPosition = new Vector3(125.55f, -257.17f, 0);
            GetFLBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            GetFLBtn.GetComponent<BoxCollider>().enabled = false;
            GetLBBtn.gameObject.SetActive(true);
            GetLBBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
            GetLBBtn.GetComponent<BoxCollider>().enabled = false;
            for (i = 0; i < 3; i++)
            {
                LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(false);
            }
        }
    }
	
	/// <summary>
	/// 寻找某个功能开放的VIP等级
	/// </summary>
	/// <returns>功能开放的VIP等级</returns>
	/// <param name="id">功能对应的数字</param>
	private int OpenLv(int id)
	{
		// Scans rows 1 to 5 in order and returns the first level whose Type7, Type8 or Type9 field
		// is "1". For example, if Type7 is first "1" on row 3, the result is 3. The result is 0
		// when no row matches or when id is not 7, 8 or 9.
		for(int i = 1; i < 6 ; i++)
		{
			VIPMoudleData vipData = (VIPMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(i, CsvType.CSV_TYPE_VIP);	
			switch(id)
			{
				case 7:
					if(vipData.Type7 == "1")
						return i;
					break;
				case 8:
					if(vipData.Type8 == "1")
						return i;
					break;
				case 9:
					if(vipData.Type9 == "1")
						return i;
					break;
			}
		}
		return 0;
	}
	#endregion
	#endregion
	
	#region 按钮事件
	/// <summary>
	/// Passes the request straight to GameDataCenter.Charge; the panel is not redrawn here.
	/// </summary>
	private void ChargeOnclick(GameObject go)
	{
		AppUtility.Singleton<GameDataCenter>.GetInstance().Charge();
	}
	
	private void LeftOnclick(GameObject go)
	{
		// No lower bound is checked here; the left arrow is hidden at level 1, so it cannot be
		// clicked there.
		m_ViewVip--;
		SetData();
	}
	
	private void RightOnclick(GameObject go)
	{
		// Like LeftOnclick, this relies on the right arrow being hidden at MaxVip.
		m_ViewVip++;
		SetData();
	}
	
	/// <summary>
	/// 领取每日福利
	/// </summary>
	/// <param name="go"></param>
	private void GetFLOnclick(GameObject go)
	{
		//发送领取消息
		main.SendNetMessage(BuildingMessageRegister.VIP_DAY_REWARD, null);
	}
	
	/// <summary>
	/// 领取每等级福利
	/// </summary>
	/// <param name="go"></param>
	private void GetLBOnclick(GameObject go)
	{
		//发送领取消息
		main.SendNetMessage(BuildingMessageRegister.VIP_LV_REWARD, null);
	}
	#endregion

    /// <summary>
    /// Greys out and disables the daily button and sets the cached dayReward to 1, so a later
    /// SetData draws the reward as claimed. Markers are shown for m_tempFLCount slots, the count
    /// from the most recent SetData, whichever level it drew.
    /// </summary>
    public void ReceiveFL()
    {
        GetFLBtn.GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
        GetFLBtn.GetComponent<BoxCollider>().enabled = false;
        AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.dayReward = 1;

        for (int i = 0; i < m_tempFLCount; i++)
            FLParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the level-reward button, moves the daily button to the centre as SetData does once
    /// lvReward is set, and marks the cached lvReward as 1.
    /// </summary>
    public void ReceiveLB()
    {
        GetLBBtn.gameObject.SetActive(false);
        GetFLBtn.transform.localPosition = new Vector3(213.15f, -257.17f, 0);
        AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto.lvReward = 1;

        for (int i = 0; i < m_tempLBCount; i++)
            LBParent.FindChild(i.ToString() + @"/Sprite").gameObject.SetActive(true);
    }

    /// <summary>
    /// Picks the tip panel from the slot's name. A five-character name opens a pet tip. Names
    /// starting with "9", such as the 9001 and 9002 rewards, show nothing, names starting with "8"
    /// open a pet-stone tip, and any other name opens a material tip. Each tip call parses the name
    /// as an int.
    /// </summary>
    public void tipsClick(GameObject go)
    {
        if (go.name.Length == 5)
        {
            gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_PANEL, int.Parse(go.name), null);
        }
        else
        {
            if (go.name.StartsWith("9"))
                return;
            else if (go.name.StartsWith("8"))
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_STONE_PANEL, int.Parse(go.name), null);
            else
                gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_MATERIAL_PANEL, int.Parse(go.name), null);
        }
    }
}
