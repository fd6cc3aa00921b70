/*
 * Shows one row of the monster invasion list. The constructor binds the row's widgets under child
 * index of parent and hooks its attack button. SetData fills the widgets from an EventDto, and the
 * attack click sends a request for the stored event. The event id, owner id, result and list index
 * are kept in fields between SetData and the click, so SetData has to run before the button is
 * used. The result has to be set before the end time, because SetEndTime picks the countdown, win
 * or lost display from the stored result.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameLogical.GameEnitity;
using common;

public class MonsterInvasionItem 
{
	/// <summary>
	/// Row position in the parent. MonsterAttack uses it to pick the entry in
	/// plaryerMonsterEventList, so it must match the list order. SetData with a list overwrites the
	/// value set by the constructor.
	/// </summary>
	public int		m_iIndex;
	public UISprite	m_UIsIcon;
	public UILabel	m_UIlUserName;
	public UILabel	m_UIlBossType;
	public UILabel	m_UIlUserLv;
	public UILabel	m_UIlBossBlood;
	public Transform m_TrlEventTime;
	public UILabel	m_UIlEventTime;
	public UISprite	m_UIlEventWin;
	public UISprite	m_UIlEventLost;
	GameObject		m_boss;
	string			m_sEndDay;
	string			m_sEndHour;
	string			m_sEndMin;
	string			m_sEndSecond;
	string			m_sEventId;
	/// <summary>
	/// End time parsed in SetEndTime, which sets it only while the result is 0. GetEndTime returns
	/// it.
	/// </summary>
	long			m_ilTime;
	string			m_sPlayerId;
	/// <summary>
	/// In SetEndTime, 0 shows a countdown, 1 the win sprite and 2 the lost sprite. Any other value
	/// changes nothing there.
	/// </summary>
	int				m_iResult;

	Transform		m_Button;

	public MonsterInvasionItem()
	{

	}

	public MonsterInvasionItem(GameObject parent,int index,int count)
	{
		m_iIndex = index;

		if(parent.transform.GetChild(index))
		{
			// With more than four rows, each row forwards drags to the list camera.
			if(count > 4)
			{
				parent.transform.GetChild(index).GetComponent<UIDragCamera>().draggableCamera = gameGlobal.g_MonsterInvasionUI.transform.FindChild("PVXSelectUI/Camera").GetComponent<UIDraggableCamera>();
			}
			m_UIsIcon = parent.transform.GetChild(index).FindChild("Icon").GetComponent<UISprite>();
			m_UIlUserName = parent.transform.GetChild(index).FindChild("UserName").GetComponent<UILabel>();
			m_UIlBossType = parent.transform.GetChild(index).FindChild("BossType").GetComponent<UILabel>();
			m_UIlUserLv = parent.transform.GetChild(index).FindChild("LVNum").GetComponent<UILabel>();
			m_UIlBossBlood = parent.transform.GetChild(index).FindChild("BloodNum").GetComponent<UILabel>();
			m_UIlEventTime = parent.transform.GetChild(index).FindChild("Time").GetComponent<UILabel>();
			m_UIlEventWin = parent.transform.GetChild(index).FindChild("win").GetComponent<UISprite>();
			m_UIlEventLost = parent.transform.GetChild(index).FindChild("lost").GetComponent<UISprite>();
			m_TrlEventTime = parent.transform.GetChild(index).FindChild("Time");
			m_Button = parent.transform.GetChild(index).FindChild("AttackButton");
			m_boss = parent.transform.GetChild(index).FindChild("Boss").gameObject;

			// Only the attack button is hooked, yet OnClick still checks the object name.
			UIEventListener.Get(m_Button.gameObject).onClick += OnClick;
			// Win and lost markers start hidden. SetEndTime shows one of them once the result is 1
			// or 2.
			parent.transform.GetChild(index).FindChild("win").gameObject.SetActive(false);
			parent.transform.GetChild(index).FindChild("lost").gameObject.SetActive(false);
		}
		else
		{
			Debug.Log("MonsterInvasionItem is null");
		}
	}

	/// <summary>
	/// Confirm callback for an attack during cooldown: the clear request goes out before the attack
	/// request.
	/// </summary>
	void CdAttack()
	{
		ClearCD();
		MonsterAttack();
	}

	void MonsterAttack()
	{
		// Stores the list entry at m_iIndex as the current selection before the request is sent.
		AppUtility.Singleton<GameDataCenter>.GetInstance().cruSelectEvent = AppUtility.Singleton<GameDataCenter>.GetInstance().plaryerMonsterEventList[m_iIndex];
		Dictionary<string,object> data = new Dictionary<string, object>();
		// Event and owner ids come from SetEventId and SetPlayerId. On a fresh row both are null
		// until SetData with a list has run.
		data["eventId"] = m_sEventId;
		data["ownerId"] = m_sPlayerId;
		main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_ATTACK_EVENT,data);
	}

	void ClearCDClick()
	{
		if(AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.loginTime > 0)
		{
			// Number of clear steps, rounded up. With MonsterCDtime 1000, loginTime 700 and
			// clearCdTime 60, 300 / 60 gives 5, and 1000 % 60 = 40 > 0 raises it to 6. A
			// clearCdTime of 0 throws on the division.
			int clearTimes = (int)((AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.loginTime) / AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.clearCdTime);
			if(AppUtility.Singleton<GameDataCenter>.GetInstance().MonsterCDtime % AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.clearCdTime > 0)
			{
				clearTimes ++;
			}
			// The dialog shows the count between strings 149 and 150 and calls ClearCD on accept.
			gameGlobal.g_Show.Show("",gameGlobal.GetStr(149) + clearTimes + gameGlobal.GetStr(150),ClearCD);
		}

		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
	}

	void ClearCD()
	{
		main.SendNetMessage(GameMessgeHandle.LevelMessageRegister.EVENT_CLEAR_CD_TIME,null);
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
	}

	public void OnClick(GameObject go)
	{
		if(go.name.Equals("AttackButton"))
		{
			// A positive cdMoney sends the click through a confirm dialog first, which quotes
			// cdMoney divided by clearCdEventTime and runs CdAttack on accept.
			if(gameGlobal.g_MonsterInvasionUI.cdMoney > 0)
			{
				gameGlobal.g_Show.Show("",gameGlobal.GetStr(149) + gameGlobal.g_MonsterInvasionUI.cdMoney /  AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.clearCdEventTime + gameGlobal.GetStr(150),CdAttack);
			}
			else
			{
				MonsterAttack();
			}

		}
		
		// Sound and click effect play for any object passed in, not only the attack button.
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
		
		gameGlobal.ClickEffect(go);
	}

	public void SetIcon(int id)
	{
		UIAtlas atlas;
		string spriteName;

		ResourceMoudleData data = AppUtility.Singleton<fileMgr>.GetInstance().GetData(id,CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;

		// The atlas comes from the round-head icon table, while the sprite name comes from the
		// resource row's headName.
		gameGlobal.g_IconData.GetData(IconType.RoundHead,id,out atlas,out spriteName);
		m_UIsIcon.atlas = atlas;
		m_UIsIcon.spriteName = data.headName;
	}

	public void SetUserName(string name)
	{
		m_UIlUserName.text = name;
	}

	public void SetUserLv(int lv)
	{
		m_UIlUserLv.text = lv.ToString();
	}

	public void SetEndTime(string time)
	{
		if(m_iResult == 0)
		{
			m_UIlEventTime.gameObject.SetActive(true);
			// Convert.ToInt64 throws on a string that is not a number.
			m_ilTime =  System.Convert.ToInt64(time);
			// Remaining time is the end time minus userLoginData.time. For example, end 5000 and
			// time 1400 leave 3600. Only the hour, minute and second parts go into the text, not
			// the day part.
			long temp = m_ilTime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
			if(temp > 0)
			{
				UICommon.TimeToDataFont(temp,out m_sEndDay,out m_sEndHour,out m_sEndMin,out m_sEndSecond);
				m_UIlEventTime.text = m_sEndHour + ":" + m_sEndMin + ":" + m_sEndSecond ;
				m_UIlEventTime.gameObject.SetActive(true);
			}
			else
			{
				// An expired event still fills the time fields, but the label gets a zero text and
				// is hidden.
				UICommon.TimeToDataFont(temp,out m_sEndDay,out m_sEndHour,out m_sEndMin,out m_sEndSecond);
				m_UIlEventTime.text = "00:00:00";
				m_UIlEventTime.gameObject.SetActive(false);
			}
		}
		else if(m_iResult == 1)
		{
			m_UIlEventWin.gameObject.SetActive(true);
			m_UIlEventLost.gameObject.SetActive(false);
			// A finished event hides the attack button and the time, so the row offers no further
			// attack.
			m_Button.gameObject.SetActive(false);
			m_TrlEventTime.gameObject.SetActive(false);
		}
		else if (m_iResult == 2)
		{
			m_UIlEventWin.gameObject.SetActive(false);
			m_UIlEventLost.gameObject.SetActive(true);
			m_Button.gameObject.SetActive(false);
			m_TrlEventTime.gameObject.SetActive(false);
		}
	}

	public void SetEventType(int type)
	{
		if(type == 1)
		{
			DictionaryData data = AppUtility.Singleton<fileMgr>.GetInstance().dictionaryCsvData.dataDic[7] as DictionaryData;
			m_UIlBossType.text = data.str;
		}
		else if(type == 2)
		{
			DictionaryData data = AppUtility.Singleton<fileMgr>.GetInstance().dictionaryCsvData.dataDic[8] as DictionaryData;
			m_UIlBossType.text = data.str;
		}

	}

	public void SetBossBlood(int maxBlood,int lastBlood)
	{
		DictionaryData data = AppUtility.Singleton<fileMgr>.GetInstance().dictionaryCsvData.dataDic[9] as DictionaryData;
		// Colour by remaining share. With maxBlood 100, 19 shows red and 30 shows yellow. 20, and
		// anything from 40 up, stay plain, because both bounds are strict.
		if(lastBlood < maxBlood /5)
		{
			m_UIlBossBlood.text = "  [ff0033]" +lastBlood.ToString() + "/" + maxBlood.ToString();
		}
		else if(lastBlood < maxBlood * 2 /5 && lastBlood > maxBlood / 5)
		{
			m_UIlBossBlood.text = "  [ffff66]" +lastBlood.ToString() + "/" + maxBlood.ToString();
		}
		else
		{
			m_UIlBossBlood.text = "  " + lastBlood.ToString() + "/" + maxBlood.ToString();
		}

	}

	public void SetAttackCount(int times)
	{
		DictionaryData data = AppUtility.Singleton<fileMgr>.GetInstance().dictionaryCsvData.dataDic[10] as DictionaryData;
	}

	public void SetData(List<EventDto> list ,int index)
	{
		// A row whose entry has no boss id keeps whatever it showed before.
		if(list[index].bossId > 0)
		{
			UIAtlas atlas;
			string spriteName;

			MonsterMoudleData boss = AppUtility.Singleton<fileMgr>.GetInstance().GetData(list[index].bossId,CsvType.CSV_TYPE_MONSTER) as MonsterMoudleData;
			// The boss picture uses the headName of the monster's resource row, with the atlas
			// from the monster icon table.
			ResourceMoudleData temp = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[boss.resourceID] as ResourceMoudleData;
			gameGlobal.g_IconData.GetData(IconType.Monster,list[index].bossId,out atlas,out spriteName);
			m_boss.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = temp.headName;
			m_boss.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;

			SetIcon(list[index].image);
			SetUserName(list[index].name);
			SetUserLv(list[index].playerLv);
			// The result is set before SetEndTime because that method branches on it. The second
			// SetResult call stores the same value again.
			SetResult(list[index].result);
			SetEndTime(list[index].endTime);
			SetEventType(list[index].type);
			SetBossBlood(list[index].maxHp,list[index].lastHp);
			SetAttackCount(list[index].attackCount);
			SetEventId(list[index].id);
			SetPlayerId(list[index].playerId);
			SetResult(list[index].result);
			m_iIndex = index;
		}
	}

	/// <summary>
	/// Fills the same widgets without an EventDto. Event id, player id, index and boss sprite keep
	/// their previous values.
	/// </summary>
	public void SetData(int iamgeId,string name,int lv,string time,int type,int maxBlood,int lastBlood,int times,int Result)
	{
		SetIcon(iamgeId);
		SetUserName(name);
		SetUserLv(lv);
		SetResult(Result);
		SetEndTime(time);
		SetEventType(type);
		SetBossBlood(maxBlood,lastBlood);
		SetAttackCount(times);
		SetResult(Result);
	}

	public void SetEventId(string id)
	{
		m_sEventId = id;
	}

	public string GetEventid()
	{
		return m_sEventId;
	}

	public long GetEndTime()
	{
		return m_ilTime;
	}

	public void SetPlayerId(string playid)
	{
		m_sPlayerId = playid;
	}

	public void SetResult(int Result)
	{
		m_iResult = Result;
	}
	public string GetPlayerId()
	{
		return m_sPlayerId;
	}

	public int GetResult()
	{
		return m_iResult;
	}

}
