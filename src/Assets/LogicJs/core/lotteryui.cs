/*
 * Runs the lottery (draw) screen. Main-view buttons send a LOTTERY_OPEN request with a draw count
 * (1 or 10) and a pay type (2 for the Buy buttons, 1 for the Exchange buttons), and record that
 * choice in isGetTen and isUesMony. ShowAnima receives a reward list, switches to the box view,
 * fills the reward slots and starts the lid tween. The tween's finish callback, OpenOver, then
 * plays the one-draw or ten-draw reveal animation. OpenBoxEnd reads the stored flags again so that
 * "one more" and "ten more" repeat the same payment kind.
 */
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;
using System.Collections.Generic;
using UnityEngine;

public class LotteryUI : UIBass
{
	/// <summary>
	/// The three panels under "Panel": the main buttons view, the opened-box view and the reward
	/// reveal container. SwitchInterface toggles between the first two.
	/// </summary>
	private Transform m_MainInterface;
	private Transform m_OpenBox;
	private Transform m_ShowAnim;
	/// <summary>
	/// True for the Buy buttons (pay type 2) and false for the Exchange buttons (pay type 1). It
	/// picks the box sprites and the currency that OpenBoxEnd charges on a repeat draw.
	/// </summary>
	private bool isUesMony;
	/// <summary>
	/// Set when the last request drew ten; OpenOver uses it to choose between the ten-draw and
	/// one-draw reveal animation.
	/// </summary>
	private bool isGetTen;
	private UILabel MoneyOneNum;
	private UILabel MoneyQOneNum;
	private UILabel MoneyTenNum;
	private UILabel ExchangeOneNum;
	private UILabel ExchangeTenNum;
	/// <summary>
	/// Guards the one-time subscription of click and tween handlers in Init. Delegates added with
	/// += would stack and fire more than once if Init ran again.
	/// </summary>
	private bool isInist;
	/// <summary>
	/// Counts LoadChildObj callbacks; the third one triggers the mail-view request and show().
	/// </summary>
	private int LoadNum;
	public override void LoadObject()
	{
		// The object stays inactive until Init reaches Show, which activates it after the labels
		// are filled.
		base.gameObject.SetActive(false);
		base.LoadObject();
		if (this.m_objList == null)
		{
			this.m_objList = new Dictionary<string, UnityEngine.Object>();
		}
		this.Init();
	}
	/// <summary>
	/// Stores each loaded child under its LoadUIData name. Dictionary.Add throws if the same name
	/// arrives twice. Only on the third call does it also send MAIL_VIEW and call show().
	/// </summary>
	public void LoadChildObj(object ob)
	{
		this.LoadNum++;
		if (this.LoadNum == 3)
		{
			this.m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
			main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.MAIL_VIEW, null);
			this.show();
		}
		else
		{
			this.m_objList.Add(((MGResouce.LoadUIData)ob).name, ((MGResouce.LoadUIData)ob).ob as GameObject);
		}
	}
	/// <summary>
	/// Caches the panel transforms and count labels, wires the buttons once, and optionally
	/// advances the new-player guide to step 2503 before showing the screen. All four main buttons
	/// share MainButtonClick and all three box buttons share OpenBoxEnd; both dispatch on the
	/// clicked object's name.
	/// </summary>
	public void Init()
	{
		this.m_MainInterface = base.transform.FindChild("Panel/Main");
		this.m_OpenBox = base.transform.FindChild("Panel/OpenBox");
		this.m_ShowAnim = base.transform.FindChild("Panel/ShowAnim");
		this.MoneyOneNum = base.transform.FindChild("Panel/Main/MoneyOneNum").GetComponent<UILabel>();
		this.MoneyQOneNum = base.transform.FindChild("Panel/Main/MoneyQOneNum").GetComponent<UILabel>();
		this.MoneyTenNum = base.transform.FindChild("Panel/Main/MoneyTenNum").GetComponent<UILabel>();
		this.ExchangeOneNum = base.transform.FindChild("Panel/Main/ExchangeOneNum").GetComponent<UILabel>();
		this.ExchangeTenNum = base.transform.FindChild("Panel/Main/ExchangeTenNum").GetComponent<UILabel>();
		if (!this.isInist)
		{
			UIEventListener.Get(base.transform.FindChild("Panel/Main/BuyOne").gameObject).onClick += new UIEventListener.VoidDelegate(this.MainButtonClick);
			UIEventListener.Get(base.transform.FindChild("Panel/Main/BuyTen").gameObject).onClick += new UIEventListener.VoidDelegate(this.MainButtonClick);
			UIEventListener.Get(base.transform.FindChild("Panel/Main/ExchangeOne").gameObject).onClick += new UIEventListener.VoidDelegate(this.MainButtonClick);
			UIEventListener.Get(base.transform.FindChild("Panel/Main/ExchangeTen").gameObject).onClick += new UIEventListener.VoidDelegate(this.MainButtonClick);
			UIEventListener.Get(this.m_OpenBox.FindChild("Buttons/Back").gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenBoxEnd);
			UIEventListener.Get(this.m_OpenBox.FindChild("Buttons/OneMore").gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenBoxEnd);
			UIEventListener.Get(this.m_OpenBox.FindChild("Buttons/TenMore").gameObject).onClick += new UIEventListener.VoidDelegate(this.OpenBoxEnd);
			// The lid tween's onFinished is the only link from the box-opening motion to OpenOver,
			// so the reveal starts only after the lid finishes moving.
			EventDelegate.Add(this.m_OpenBox.FindChild("Box/BoxTop").GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(this.OpenOver));
		}
		this.isInist = true;
		if (NewPlayerGuide.m_loseGuide)
		{
			NewPlayerGuide.curGuide = 2503;
			GameLogical.Guide.GuideCheck2Message guideCheck2Message = new GameLogical.Guide.GuideCheck2Message();
			guideCheck2Message.guideStep = NewPlayerGuide.curGuide;
			AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideCheck2Message);
		}
		this.Show();
	}
	public void Show()
	{
		this.UpdateData();
		base.gameObject.SetActive(true);
		this.SwitchInterface(false);
	}
	/// <summary>
	/// Runs every frame and hands this screen to ExitToMainPage.
	/// </summary>
	private void Update()
	{
		gameGlobal.ExitToMainPage(this);
	}
	/// <summary>
	/// With false, shows the main view and refreshes the cost labels; with true, shows the box
	/// view, using the box sprite pair that matches isUesMony. Either way it hides the reveal
	/// container and all ten slots, and moves the lid and button row back to their start positions.
	/// </summary>
	public void SwitchInterface(bool isBoxOpen)
	{
		this.m_MainInterface.gameObject.SetActive(!isBoxOpen);
		if (isBoxOpen)
		{
			if (this.isUesMony)
			{
				this.m_OpenBox.FindChild("Box/BoxBot").GetComponent<UISprite>().spriteName = "UI_choujiang_017";
				this.m_OpenBox.FindChild("Box/BoxTop").GetComponent<UISprite>().spriteName = "UI_choujiang_016";
			}
			else
			{
				this.m_OpenBox.FindChild("Box/BoxBot").GetComponent<UISprite>().spriteName = "UI_choujiang_019";
				this.m_OpenBox.FindChild("Box/BoxTop").GetComponent<UISprite>().spriteName = "UI_choujiang_018";
			}
		}
		else
		{
			// Exchange labels read "owned/cost". For example, 3 copies of item 4002006 against a
			// single-draw cost of 5 shows "3/5".
			this.ExchangeOneNum.text = this.GetItemCount(4002006).ToString() + "/" + AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.lottery;
			this.ExchangeTenNum.text = this.GetItemCount(4002006).ToString() + "/" + AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.tenLottery;
			this.MoneyOneNum.text = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.moneyLottey.ToString();
			this.MoneyTenNum.text = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.tenMoneyLottery.ToString();
			this.MoneyQOneNum.text = this.GetItemCount(4002007).ToString() + "/" + AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.lotteryItem;
			// Once no copies of item 4002006 remain, the "Lottery" marker is removed from the
			// main-menu info string.
			if (gameGlobal.MainManuInfo.Contains("Lottery") && AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetItemNum(4002006) == 0)
			{
				gameGlobal.MainManuInfo = gameGlobal.MainManuInfo.Replace("Lottery", string.Empty);
			}
		}
		this.m_OpenBox.gameObject.SetActive(isBoxOpen);
		this.m_ShowAnim.gameObject.SetActive(false);
		// The reveal slots are children named "0" through "9"; each one is hidden here so a
		// previous draw's rewards don't linger.
		for (int i = 0; i < 10; i++)
		{
			this.m_ShowAnim.FindChild(i.ToString()).gameObject.SetActive(false);
		}
		this.m_OpenBox.FindChild("Box/BoxTop").localPosition = new Vector3(0f, -17f, 0f);
		this.m_OpenBox.FindChild("Buttons").localPosition = new Vector3(0f, -430f, -3f);
	}
	/// <summary>
	/// Adds up count over every pack entry whose config id matches. For example, two stacks of 4
	/// and 2 give 6; no match returns 0.
	/// </summary>
	public int GetItemCount(int id)
	{
		int num = 0;
		for (int i = 0; i < AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; i++)
		{
			if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].itemconfigId == id)
			{
				num += AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerPackDto.itemDtoList[i].count;
			}
		}
		return num;
	}
	public void UpdateData()
	{
		gameGlobal.g_activitys.ShowMoney();
	}
	/// <summary>
	/// Builds the LOTTERY_OPEN payload from the button name and records the draw mode before
	/// sending. A name outside the four cases sends an empty dictionary and leaves the flags
	/// unchanged.
	/// </summary>
	public void MainButtonClick(GameObject go)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		string name;
		switch (name = go.name)
		{
			case "BuyOne":
				dictionary.Add("count", 1);
				dictionary.Add("type", 2);
				this.isGetTen = false;
				this.isUesMony = true;
				break;
			case "BuyTen":
				dictionary.Add("count", 10);
				dictionary.Add("type", 2);
				this.isGetTen = true;
				this.isUesMony = true;
				break;
			case "ExchangeOne":
				dictionary.Add("count", 1);
				dictionary.Add("type", 1);
				this.isGetTen = false;
				this.isUesMony = false;
				break;
			case "ExchangeTen":
				dictionary.Add("count", 10);
				dictionary.Add("type", 1);
				this.isGetTen = true;
				this.isUesMony = false;
				break;
		}
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
		main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.LOTTERY_OPEN, dictionary);
	}
	/// <summary>
	/// Lays out the draw result: reward j fills slot j. It first resets the position and scale of
	/// all ten slots, then fills the sprite, frame, label and stars per reward type: 1 gold, 2
	/// money, 3 item looked up in the item CSV, 4 pet. A slot whose type is none of these keeps
	/// whatever children the previous fill left.
	/// </summary>
	public void ShowAnima(List<LotteryRewardDto> list)
	{
		if (NewPlayerGuide.m_loseGuide)
		{
			NewPlayerGuide.curGuide = 2504;
			GameLogical.Guide.GuideCheck2Message guideCheck2Message = new GameLogical.Guide.GuideCheck2Message();
			guideCheck2Message.guideStep = NewPlayerGuide.curGuide;
			AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(guideCheck2Message);
		}
		this.UpdateData();
		// Switching first hides every slot and resets the lid, so the loop below works on a clean
		// layout.
		this.SwitchInterface(true);
		this.m_OpenBox.FindChild("Buttons").localPosition = new Vector3(0f, -430f, -3f);
		for (int i = 0; i < 10; i++)
		{
			this.m_ShowAnim.FindChild(i.ToString()).localPosition = new Vector3(0f, 43.2854f, 0f);
			this.m_ShowAnim.FindChild(i.ToString()).localScale = Vector3.one;
		}
		for (int j = 0; j < list.Count; j++)
		{
			switch (list[j].type)
			{
				case 1:
					this.m_ShowAnim.FindChild(j + "/Sprite").gameObject.SetActive(false);
					this.m_ShowAnim.FindChild(j + "/Money").gameObject.SetActive(true);
					this.m_ShowAnim.FindChild(j + "/Money").GetComponent<UISprite>().spriteName = "UI_qiandao_014";
					this.m_ShowAnim.FindChild(j + "/Board").GetComponent<UISprite>().spriteName = "GreemFrame";
					this.m_ShowAnim.FindChild(j + "/Label").GetComponent<UILabel>().text = list[j].gold.ToString();
					this.m_ShowAnim.FindChild(j + "/Profession").gameObject.SetActive(false);
					this.m_ShowAnim.FindChild(j + "/star").gameObject.SetActive(false);
					break;
				case 2:
					this.m_ShowAnim.FindChild(j + "/Sprite").gameObject.SetActive(false);
					this.m_ShowAnim.FindChild(j + "/Money").gameObject.SetActive(true);
					this.m_ShowAnim.FindChild(j + "/Money").GetComponent<UISprite>().spriteName = "UI_qiandao_001";
					this.m_ShowAnim.FindChild(j + "/Board").GetComponent<UISprite>().spriteName = "OrangeFrame";
					this.m_ShowAnim.FindChild(j + "/Label").GetComponent<UILabel>().text = list[j].money.ToString();
					this.m_ShowAnim.FindChild(j + "/Profession").gameObject.SetActive(false);
					this.m_ShowAnim.FindChild(j + "/star").gameObject.SetActive(false);
					break;
				case 3:
					this.m_ShowAnim.FindChild(j + "/Sprite").gameObject.SetActive(true);
					this.m_ShowAnim.FindChild(j + "/Money").gameObject.SetActive(false);
					{
						UIAtlas atlas;
						string name;
						gameGlobal.g_IconData.GetData(IconType.Item, list[j].itemId, out atlas, out name);
						this.m_ShowAnim.FindChild(j + "/Sprite").GetComponent<UISprite>().atlas = atlas;
						this.m_ShowAnim.FindChild(j + "/Sprite").GetComponent<UISprite>().spriteName = name;
						ItemMoudleData itemMoudleData = (ItemMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData((long)list[j].itemId, common.CsvType.CSV_TYPE_ITEM);
						CommonFunction.SetFrame(this.m_ShowAnim.FindChild(j + "/Board").GetComponent<UISprite>(), (int)itemMoudleData.quality);
						this.m_ShowAnim.FindChild(j + "/Label").GetComponent<UILabel>().text = itemMoudleData.name;
						this.m_ShowAnim.FindChild(j + "/Profession").gameObject.SetActive(false);
						this.m_ShowAnim.FindChild(j + "/star").gameObject.SetActive(false);
					}
					break;
				case 4:
					this.m_ShowAnim.FindChild(j + "/Sprite").gameObject.SetActive(true);
					this.m_ShowAnim.FindChild(j + "/Money").gameObject.SetActive(false);
					{
						UIAtlas iconAtlas;
						string iconName;
						gameGlobal.g_IconData.GetData(IconType.Pet, (int)list[j].petBaseDto.id, out iconAtlas, out iconName);
						this.m_ShowAnim.FindChild(j + "/Sprite").GetComponent<UISprite>().atlas = iconAtlas;
						this.m_ShowAnim.FindChild(j + "/Sprite").GetComponent<UISprite>().spriteName = iconName;
						CommonFunction.SetFrame(this.m_ShowAnim.FindChild(j + "/Board").GetComponent<UISprite>(), list[j].petBaseDto.quality);
						this.m_ShowAnim.FindChild(j + "/Label").GetComponent<UILabel>().text = list[j].petBaseDto.name;
						this.m_ShowAnim.FindChild(j + "/Profession").gameObject.SetActive(false);
						// Stars 1..starLv are enabled and starLv+1..5 disabled, so exactly starLv
						// of the five star children show.
						for (int k = 1; k <= list[j].petBaseDto.starLv; k++)
						{
							this.m_ShowAnim.FindChild(j + "/star/" + k).gameObject.SetActive(true);
						}
						for (int l = list[j].petBaseDto.starLv + 1; l <= 5; l++)
						{
							this.m_ShowAnim.FindChild(j + "/star/" + l).gameObject.SetActive(false);
						}
						// Centers the visible stars. Five stars sit at x 0; otherwise x = (4 -
						// starLv) * 10 + 8, so 3 stars give 18 and 1 star gives 38. The z of -1.1
						// - 0.1*j gives each slot its own depth; slot 2, for example, sits at
						// -1.3.
						if (list[j].petBaseDto.starLv == 5)
						{
							this.m_ShowAnim.FindChild(j + "/star").localPosition = new Vector3(0f, -73f, -1.1f - 0.1f * (float)j);
						}
						else
						{
							this.m_ShowAnim.FindChild(j + "/star").localPosition = new Vector3((float)((4 - list[j].petBaseDto.starLv) * 10 + 8), -73f, -1.1f - 0.1f * (float)j);
						}
						this.m_ShowAnim.FindChild(j + "/star").gameObject.SetActive(true);
					}
					break;
			}
		}
		this.m_OpenBox.FindChild("Box/BoxTop").localPosition = new Vector3(0f, -17f, 0f);
		Debug.Log(this.m_OpenBox.FindChild("Box/BoxTop").localPosition.ToString());
		// The lid is placed at its start position and the tween is rewound before playing, so
		// every draw replays the full motion; its onFinished then calls OpenOver.
		this.m_OpenBox.FindChild("Box/BoxTop").GetComponent<TweenPosition>().ResetToBeginning();
		this.m_OpenBox.FindChild("Box/BoxTop").GetComponent<TweenPosition>().Play(true);

        // Instantiates the "win" effect prefab under the box, scaled 1.5x in x and y, and plays
        // its "effect" clip.
        GameObject obj = RescourseMgr.GetInstance().GetGameObjectResource("win");
        GameObject go = (GameObject)Object.Instantiate(obj);
        go.transform.parent = this.m_OpenBox.FindChild("Box");
        go.transform.localPosition = new Vector3(0f, -57f, -0.5f);
        go.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
		
        go.transform.FindChild("creature").GetComponent<Animation>().Play("effect");
		// Only slot "0" is enabled here; the other slots stay hidden until the animator started in
		// OpenOver shows them.
		this.m_ShowAnim.FindChild("0").gameObject.SetActive(true);
	}
	/// <summary>
	/// Activates the reveal container at normal animator speed and plays the ten-draw or one-draw
	/// clip according to isGetTen.
	/// </summary>
	public void OpenOver()
	{
		this.m_ShowAnim.GetComponent<Animator>().speed = 1f;
		this.m_ShowAnim.gameObject.SetActive(true);
		Debug.Log(this.m_OpenBox.FindChild("Box/BoxTop").localPosition.ToString());
		if (this.isGetTen)
		{
			this.m_ShowAnim.GetComponent<Animator>().Play("LotteryTenAnim");
		}
		else
		{
			this.m_ShowAnim.GetComponent<Animator>().Play("LotteryOneAnim");
		}
	}
	/// <summary>
	/// Handles the Back, OneMore and TenMore buttons after a reveal. It resets the lid and button
	/// positions first so the next opening starts from the same layout.
	/// </summary>
	public void OpenBoxEnd(GameObject go)
	{
		this.m_OpenBox.FindChild("Box/BoxTop").localPosition = new Vector3(0f, -17f, 0f);
		this.m_OpenBox.FindChild("Buttons").localPosition = new Vector3(0f, -430f, -3f);
		string name;
		switch (name = go.name)
		{
			case "Back":
				AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
				this.SwitchInterface(false);
				break;
			// Repeats a single draw with the same payment kind as the last draw. Before sending,
			// it checks the balance: copies of item 4002006 against lottery.lottery for exchange,
			// or player money against moneyLottey for buying. If the check fails, it shows tip
			// string 318 or 319 and returns to the main view.
			case "OneMore":
				{
					AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
					// Both box panels are hidden before the request so the next ShowAnima call
					// rebuilds them. The main view stays hidden unless the balance check fails.
					this.m_OpenBox.gameObject.SetActive(false);
					this.m_ShowAnim.gameObject.SetActive(false);
					Dictionary<string, object> dictionary = new Dictionary<string, object>();
					if (this.isUesMony)
					{
						dictionary.Add("count", 1);
						dictionary.Add("type", 2);
						this.isGetTen = false;
						this.isUesMony = true;
					}
					else
					{
						dictionary.Add("count", 1);
						dictionary.Add("type", 1);
						this.isGetTen = false;
						this.isUesMony = false;
					}
					// The pay type is compared as text, so "1" selects the item-cost branch and
					// anything else the money branch.
					string text = (string)dictionary["type"].ToString();
					if (text == 1.ToString())
					{
						if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetItemNum(4002006) >= AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.lottery)
						{
							main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.LOTTERY_OPEN, dictionary);
						}
						else
						{
							gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(318));
							this.SwitchInterface(false);
						}
					}
					else
					{
						if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.money >= AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.moneyLottey)
						{
							main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.LOTTERY_OPEN, dictionary);
						}
						else
						{
							gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(319));
							this.SwitchInterface(false);
						}
					}
					break;
				}
			// Same flow as OneMore but for ten draws, checked against tenLottery or
			// tenMoneyLottery.
			case "TenMore":
				{
					AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
					Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
					this.m_OpenBox.gameObject.SetActive(false);
					this.m_ShowAnim.gameObject.SetActive(false);
					if (this.isUesMony)
					{
						dictionary2.Add("count", 10);
						dictionary2.Add("type", 2);
						this.isGetTen = true;
						this.isUesMony = true;
					}
					else
					{
						dictionary2.Add("count", 10);
						dictionary2.Add("type", 1);
						this.isGetTen = true;
						this.isUesMony = false;
					}
					string text = (string)dictionary2["type"].ToString();
					if (text == 1.ToString())
					{
						if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().GetItemNum(4002006) >= AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.tenLottery)
						{
							main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.LOTTERY_OPEN, dictionary2);
						}
						else
						{
							gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(318));
							this.SwitchInterface(false);
						}
					}
					else
					{
						if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.money >= AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().lottery.tenMoneyLottery)
						{
							main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.LOTTERY_OPEN, dictionary2);
						}
						else
						{
							gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr(319));
							this.SwitchInterface(false);
						}
					}
					break;
				}
		}
	}
	/// <summary>
	/// Plays the back sound and returns to the game's main screen.
	/// </summary>
	public void CloseOnclick(GameObject go)
	{
		AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
		gameGlobal.GameMainShow();
	}
	/// <summary>
	/// After the base hide, the "Lottery" asset bundle is unloaded.
	/// </summary>
	public override void hide()
	{
		base.hide();
		MGResouce.BundleMgr.Instance.UnloadBundle("Lottery", "Lottery");
	}
}
