/*
 * Popup that shows one building's data. Update fills every label from a BuildDto, then shows only
 * the stat row that fits the building type. The level-up button sends an upgrade request for
 * currentBuildDto. The constructor looks up child widgets by fixed paths under the parent
 * transform, so renaming those scene objects breaks construction. UpdateTimeLabel can be called
 * repeatedly to refresh the cooldown countdown.
 */
using UnityEngine;
using GameLogical.Building;
using GameLogical;
using common;

public class TowerPopUpPanel : UIParent 
{
	public UILabel TowerLevelLabel;
	public UILabel RefleshPetTimesLabel;
	public UILabel FeedExperienceLabel;
	public UILabel CharacterLevelLabel;
	public UILabel GoldLabel;
	public UILabel BuildingName;
	public UILabel TimeLabel;
	public UILabel AttackLabel;
	public UILabel BloodLabel;

	public UISprite BuildingIcon;
	public UISprite TowerLevelSprite;
	/// <summary>
	/// Both the level-up button and UpdateTimeLabel act on this building. Update does not assign
	/// it, so the caller must set it.
	/// </summary>
	public BuildDto currentBuildDto;

	public TowerPopUpPanel(Transform parent) : base(parent.gameObject)
	{
		TowerLevelLabel = parent.FindChild("TowerLevel/Label").GetComponent<UILabel>(); 
		RefleshPetTimesLabel = parent.FindChild("PetTower/RefleshPetTimes/Label").GetComponent<UILabel>(); 
		FeedExperienceLabel = parent.FindChild("PetTower/FeedExperience/Label").GetComponent<UILabel>(); 
		AttackLabel = parent.FindChild("DefenceTower/Attack/Label").GetComponent<UILabel>(); 
		BloodLabel = parent.FindChild("Tower/Blood/Label").GetComponent<UILabel>(); 
		CharacterLevelLabel = parent.FindChild("CharacterLevel/Label").GetComponent<UILabel>(); 
		GoldLabel = parent.FindChild("Gold/Label").GetComponent<UILabel>(); 
		BuildingName = parent.FindChild("BuildingName").GetComponent<UILabel>(); 
		TimeLabel = parent.FindChild("Time").GetComponent<UILabel>(); 

		BuildingIcon = parent.FindChild("BuildingIcon").GetComponent<UISprite>();
		TowerLevelSprite = parent.FindChild("TowerLevel/Sprite").GetComponent<UISprite>(); 

		UIEventListener.Get(parent.FindChild("LevelUpButton").gameObject).onClick += LevelUpButtonOnClick;
		UIEventListener.Get(parent.FindChild("ExitButton").gameObject).onClick += ExitButtonOnClick;
	}

	void UpgradeBuilding(BuildDto buildingData)
	{
		// Only the building id is packed; structToDic turns it into the message payload.
		UpgradeBuilding temUpgrade = new UpgradeBuilding();
		temUpgrade.buildId = buildingData.id;

		main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.UPGRADE_BUILD,temUpgrade.structToDic());
	}
	// OnClick Delegate Events
	void ExitButtonOnClick(GameObject go)
	{
		SetActive(false);
	}
	
	void LevelUpButtonOnClick(GameObject go)
	{
		UpgradeBuilding(currentBuildDto);
	}

	public void Update(BuildDto buildDto)
	{
		// The raw type number is cast to BuildingType. Types with no case below keep whatever row
		// visibility the previous call left.
		BuildingType temType = (BuildingType)buildDto.type;
		Comman(buildDto);
		switch(temType)
		{
		case BuildingType.BUILDING_TYPE_CITY:
			// parent.parent is the row group from the lookup path, such as "PetTower" for
			// RefleshPetTimes, so the feed-experience label inside the same group is shown or
			// hidden with it.
			RefleshPetTimesLabel.transform.parent.parent.gameObject.SetActive(false);
			BloodLabel.transform.parent.parent.gameObject.SetActive(true);
			AttackLabel.transform.parent.parent.gameObject.SetActive(false);
		break;
		case BuildingType.BUILDING_TYPE_PET:

			RefleshPetTimesLabel.transform.parent.parent.gameObject.SetActive(true);
			BloodLabel.transform.parent.parent.gameObject.SetActive(false);
			AttackLabel.transform.parent.parent.gameObject.SetActive(false);
		break;
		case BuildingType.BUILDING_TYPE_ARROW:

			RefleshPetTimesLabel.transform.parent.parent.gameObject.SetActive(false);
			BloodLabel.transform.parent.parent.gameObject.SetActive(false);
			AttackLabel.transform.parent.parent.gameObject.SetActive(true);
		break;
		}
	}
	/// <summary>
	/// Remaining cooldown is cdEndTime minus the login-data time, clamped at zero. For example,
	/// cdEndTime "1500" and time 1200 give 300, and a time past the end shows 0. long.Parse throws
	/// if cdEndTime is not a plain integer.
	/// </summary>
	public void UpdateTimeLabel()
	{
		if(currentBuildDto != null)
		{
			long temp = long.Parse(currentBuildDto.cdEndTime);
			long data = temp - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
			data = data < 0 ? 0 : data;
			TimeLabel.text = UICommon.TimeToDateFont(data);
		}
	}
	void Comman(BuildDto buildDto)
	{ 
		ResourceMoudleData resourceData = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(buildDto.buildConfigId,CsvType.CSV_TYPE_RESOUCE);

		// The sprite name is the decimal text of the image id.
		BuildingIcon.spriteName = buildDto.imageId.ToString();

		TowerLevelLabel.text = buildDto.name + "等级：  " + buildDto.lv.ToString();
		RefleshPetTimesLabel.text = "刷宠数量：  " + buildDto.maxPetCount.ToString();
		FeedExperienceLabel.text = "喂养经验：  " + buildDto.addExp.ToString();
		CharacterLevelLabel.text = "玩家等级：  " + buildDto.upgradeRequestlv.ToString();
		GoldLabel.text = "游戏币：  " +	buildDto.upgradeRequestGold.ToString();
		BuildingName.text = buildDto.name;

		// Uses the same clamped countdown as UpdateTimeLabel, so the label is right immediately
		// after Update.
		long temp = long.Parse(buildDto.cdEndTime);
		long data = temp - AppUtility.Singleton<GameDataCenter>.GetInstance().userLoginData.time;
		data = data < 0 ? 0 : data;
		TimeLabel.text = UICommon.TimeToDateFont(data);

		BloodLabel.text = "血量                   " + buildDto.hp.ToString();
		AttackLabel.text = "攻击力                 " + buildDto.jiantaAttack.ToString();
	}
}
