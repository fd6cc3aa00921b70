/*
 * Fills a building upgrade panel with the required level, the upgrade cost, the remaining cooldown
 * and two currency labels. The constructor looks each label up once by path under the given root
 * object. UpdateUI writes the building data and then refreshes the currencies through UpdateMoney,
 * which can also be called on its own when only the currencies change.
 */
using UnityEngine;
using System;
using GameLogical.Building;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;

/// <summary>
/// 玩家信息类.
/// </summary>
public class PlayerInfo : BassStruct {

	UILabel m_PlayerLv;
	UILabel m_CostNum;
	UILabel m_CDTime;
	UILabel m_MoneyCount;
	UILabel m_GlodCount;
	/// <summary>
	/// Cooldown end time from the last UpdateUI call, in the same units as the login time it is
	/// compared with.
	/// </summary>
	long m_ilTime;
	
	/// <summary>
	/// Out parameters from UICommon.TimeToDataFont; only hour, minute and second reach the label,
	/// and the day part is not shown.
	/// </summary>
	string m_sEndHour;
	string m_sEndMin;
	string m_sEndSecond;
	string m_sEndDay;
	
	/// <summary>
	/// Each path must exist under go with a UILabel on it; otherwise the GetComponent call throws
	/// here.
	/// </summary>
	public PlayerInfo(GameObject go)
	{
		m_PlayerLv = go.transform.FindChild("GameObject/Need/Lv").GetComponent<UILabel>();
		m_CostNum = go.transform.FindChild("GameObject/Need/MoneyNum").GetComponent<UILabel>();
		m_CDTime = go.transform.FindChild("GameObject/Need/Time").GetComponent<UILabel>();
		m_MoneyCount = go.transform.FindChild("RightTop/Money").GetComponent<UILabel>();
		m_GlodCount = go.transform.FindChild("RightTop/Gold").GetComponent<UILabel>();
	}
	
	/// <summary>
	/// 更新建筑UI.
	/// </summary>
	/// <param name="playerDto">玩家信息数据</param>
	/// <param name="buildDto">建筑信息数据</param>
	public void UpdateUI(PlayerDto playerDto,BuildDto buildDto)
	{
		m_PlayerLv.text = "lv."+buildDto.upgradeRequestlv;
		m_CostNum.text = buildDto.upgradeRequestGold.ToString();
		
		m_ilTime = Convert.ToInt64(buildDto.cdEndTime);
		
		// Remaining cooldown is the end time minus the login-data time, e.g. end 1000 and time 400
		// gives 600 to be formatted.
		long nowTime = m_ilTime - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
		if(nowTime>0)
		{
			UICommon.TimeToDataFont(nowTime, out m_sEndDay, out m_sEndHour, out m_sEndMin, out m_sEndSecond);
			// The "[ff0033]" prefix is an NGUI colour tag that draws the countdown in red.
			m_CDTime.text = "[ff0033]"+m_sEndHour+":"+m_sEndMin+":"+m_sEndSecond;
			
			m_CDTime.gameObject.SetActive(true);
		}
		else
		{
			// A zero or negative remainder means no cooldown, so the label is reset to zeros and
			// hidden.
			UICommon.TimeToDataFont(nowTime, out m_sEndDay, out m_sEndHour, out m_sEndMin, out m_sEndSecond);
			m_CDTime.text = "[ff0033]00:00:00";
			m_CDTime.gameObject.SetActive(false);
		}
		
		UpdateMoney();	
	}
	
	public void UpdateMoney()
	{
		// Both labels read live values from the GameDataCenter player data rather than from the
		// arguments given to UpdateUI.
		m_MoneyCount.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.gold.ToString();
		m_GlodCount.text = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money.ToString();
	}


}
