/*
 * Applies server responses to the client. Each public static handler takes an error code and a
 * decoded payload. When the code is the string "0", it reads keys from the payload dictionary,
 * builds DTOs from the nested dictionaries, stores them in the GameDataCenter singleton or a
 * manager, and then refreshes or loads the matching UI through gameGlobal. Every handler except
 * LotteryOpen ignores any other error code; LotteryOpen closes the lottery view instead. Handlers
 * share state only through those singletons and gameGlobal fields, so any panel they touch must
 * already exist unless a null check guards it. Several pet and equipment handlers also advance the
 * new-player guide: they remove a step from NewPlayerGuide.m_OptinalStep and report it with
 * GUIDE_NEXTSTEP, while UpdatePetData is a private helper shared by the skill and evolve
 * responses.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical.Building;
using GameLogical;
using System.Linq;
using GameLogical.GameEnitity;
using GameLogical.GameSkill;

namespace GameMessgeHandle
{
	/// <summary>
	/// Holds the response handlers as static methods with the shape (string errorCode, object
	/// data), so no instance state is involved when they run.
	/// </summary>
	public class BuildingMessageHandle
	{
		/// <summary>
		/// Sets nothing up; every member of the class is static.
		/// </summary>
		public BuildingMessageHandle()
		{
		}

		/// <summary>
		/// Turns every entry of unlockBuildList into a BuildDto, in server order, and passes the
		/// whole list to BuildingMgr in one call. An empty list still reaches BuildingMgr.
		/// </summary>
		public static void UnLockBuilding(string errorCode,object data)
		{
			if(errorCode == "0")
			{
				// The `as` cast gives null if data is not a dictionary, and the indexer throws if
				// a key is missing, so a successful payload must carry unlockBuildList.
				Dictionary<string,object> dict = data as Dictionary<string,object>;
				List<object> buidObjlist = dict["unlockBuildList"] as List<object>;
				List<BuildDto> buildList = new List<BuildDto>();
				for(int i=0;i<buidObjlist.Count;i++)
				{
					BuildDto buildDto = new BuildDto(buidObjlist[i] as Dictionary<string,object>);
					buildList.Add(buildDto);
				}
				AppUtility.Singleton<BuildingMgr>.GetInstance().UnLockBuilding(buildList);
			}
		}
		
		/// <summary>
		/// Rebuilds the upgraded building from the buildDto sub-dictionary and hands that single
		/// DTO to BuildingMgr.UpgradeBuilding.
		/// </summary>
		public static void UpgradeBuilding(string errorCode,object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string,object> dict = data as Dictionary<string,object>;
				BuildDto curBuilding = new BuildDto(dict["buildDto"] as Dictionary<string,object>);
				AppUtility.Singleton<BuildingMgr>.GetInstance().UpgradeBuilding(curBuilding);
			}
		}

		public static void ShowPetBuilding(string errorCode,object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string,object> dict = data as Dictionary<string,object>;
				List<object> petBasslist = dict["petBaseDtoList"] as List<object>;
				// recruitPetList is emptied before the recruit UI is shown, so show() starts from
				// a cleared list.
				AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Clear();
				for(int i=0;i<petBasslist.Count;i++)
				{

				}

                gameGlobal.g_recruitPetUI.show();
			}
		}

		/// <summary>
		/// Rebuilds the recruit list when the server sends one, stores the optional refresh
		/// counters, then shows the recruit UI for the given type.
		/// </summary>
		public static void RefreshPet(string errorCode,object data)
		{
			if(errorCode == "0")
			{
                Dictionary<string, object> dict = data as Dictionary<string, object>;

                // The list is optional: if petBaseInfoDto is absent or null, recruitPetList and
                // petBassList stay as they were, and only the counters and UI below change.
                if (dict.ContainsKey("petBaseInfoDto") && dict["petBaseInfoDto"] != null)
                {
                    List<object> petBasslist = dict["petBaseInfoDto"] as List<object>;
                    AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Clear();
                    // Each new summary is added to both recruitPetList and petBassList, so the
                    // same object sits in both lists. Here petBassList gets a plain List.Add
                    // rather than AddPetBass.
                    foreach (Dictionary<string, object> petlist in petBasslist)
                    {
                        PetBaseInfoDto petBassDto = new PetBaseInfoDto(petlist);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Add(petBassDto);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Add(petBassDto);
                    }
                }

                // type must be present as a boxed int, because unboxing with (int) throws on a
                // missing key and also on any other numeric type, such as a long.
                int type = (int)dict["type"];

                // refreshPetCount and nextDate overwrite playerData only when the server includes
                // them; otherwise the old values stay.
                if (dict.ContainsKey("refreshPetCount"))
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.refreshPetCount = (int)dict["refreshPetCount"];
                }

                if (dict.ContainsKey("nextDate"))
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.nextFreshPetDate = (string)dict["nextDate"];
                }

                // ShowRecruitPet(type) runs before show(), so the recruit view is chosen before
                // the panel is displayed.
                gameGlobal.g_recruitPetUI.ShowRecruitPet(type);
                gameGlobal.g_recruitPetUI.show();

                Debug.Log("message return");
            }
		}

		/// <summary>
		/// Adds the recruited pet to the pet store through AddPetBass, then makes it the only entry
		/// of recruitPetList.
		/// </summary>
		public static void RecruitPet(string errorCode,object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string,object> dict = data as Dictionary<string,object>;
				PetBaseInfoDto petbasspack = new PetBaseInfoDto(dict["petBaseInfoDto"] as Dictionary<string,object>);
				PetBaseDto petBase = new PetBaseDto(dict["petBaseDto"] as Dictionary<string,object>);
				AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);
				// After the clear and add, recruitPetList holds exactly one entry when UpdateUI
				// and ShowRecruitPet(1) run.
				AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Clear();
				AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Add(petbasspack);
                gameGlobal.g_recruitPetUI.UpdateUI();
                gameGlobal.g_recruitPetUI.ShowRecruitPet(1);
			}
		}

		/// <summary>
		/// Adds the newly recruited pet to the store, then puts it in place of every recruit-list
		/// entry whose seat matches the seat in petBaseDto.
		/// </summary>
		public static void GetRecruitList(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string,object> dict = data as Dictionary<string,object>;
				PetBaseInfoDto petbasspack = new PetBaseInfoDto(dict["petBaseInfoDto"] as Dictionary<string,object>);
				PetBaseDto petBase = new PetBaseDto(dict["petBaseDto"] as Dictionary<string,object>);

				AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);

				// Example: with recruit entries at seats 0, 1 and 2 and petBase.seat equal to 1,
				// only the seat-1 entry is replaced. If no seat matches, the recruit list is
				// unchanged, but the pet is still in the store.
				for(int i=0;i<AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Count;i++)
				{
					if(petBase.seat == AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[i].seat)
					{
						AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList[i] = petbasspack;
					}
				}	
				gameGlobal.g_recruitPetUI.show();
			}
		}

        /// <summary>
        /// Applies a pet-feeding result. It stores the fed pet, drops the consumed pets from both
        /// pet collections, refreshes the pet panel with an eat-result popup, and may advance guide
        /// steps 23 and 15.
        /// </summary>
        public static void EatPet(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // Becomes true once the returned pet is found in petList or petBassList. The pet
                // is appended to petList only if it stays false, so a pet found only in
                // petBassList is not added to petList.
                bool isIncludeNewPet = false;

                Dictionary<string, object> dic = data as Dictionary<string, object>;

                PetDto pet = new PetDto(dic["petDto"] as Dictionary<string, object>);
                // Captured before curSelectPet is overwritten further down, so the result popup
                // data can hold the pet both before and after feeding.
                PetDto oldpet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;

                for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Count; i++)
                {
                    // The first petList entry with the same id is replaced by the server's copy,
                    // and the loop stops there.
                    if (pet.id == AppUtility.Singleton<GameDataCenter>.GetInstance().petList[i].id)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petList[i] = pet;
                        isIncludeNewPet = true;
                        break;
                    }
                }

                for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; j++)
                {
                    if (pet.id == AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[j].id)
                    {
                        // GetPetBaseByPetDto takes the summary by ref, so the reference it leaves
                        // is written back to index j. Without that write-back, a replaced instance
                        // would not reach the list.
                        PetBaseInfoDto petBaseInfo = AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[j];
                        AppUtility.Singleton<GameDataCenter>.GetInstance().GetPetBaseByPetDto(pet, ref petBaseInfo);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[j] = petBaseInfo;
                        isIncludeNewPet = true;
                        break;
                    }
                }



                if (!isIncludeNewPet)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Add(pet);
                }

                // eatPetIds holds the consumed pet ids as strings; the (string) cast throws if an
                // element is anything else.
                List<object> eatpetidList = dic["eatPetIds"] as List<object>;

                for (int i = 0; i < eatpetidList.Count; i++)
                {               
                    string petid = (string)eatpetidList[i];

                    // Each consumed id is searched in petList and then in petBassList, and a
                    // matching entry is removed from both collections.
                    for (int petListIndex = 0; petListIndex < AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Count; petListIndex++)
                    {
                        if (petid == AppUtility.Singleton<GameDataCenter>.GetInstance().petList[petListIndex].id)
                        {
                            AppUtility.Singleton<GameDataCenter>.GetInstance().petList.RemoveAt(petListIndex);
                        }
                    }
                    for (int petBasListIndex = 0; petBasListIndex < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; petBasListIndex++)
                    {
                        if (petid == AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[petBasListIndex].id)
                        {
                            AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.RemoveAt(petBasListIndex);
                        }
                    }

                }

                // Set after both lists are updated, so the panel refresh below reads the fed pet
                // as the current selection.
                AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet = pet;

                // Only runs while the pet panel is active. It refreshes the panel and stores the
                // old and new pet in m_petEatData before requesting PetEatResultPanel without a
                // mask, with ShowPeteat as the load callback.
                if (NGUITools.GetActive(gameGlobal.g_petPanel.gameObject))
                {
                    gameGlobal.g_petPanel.UpdatePetDate();

                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.oldpet = oldpet;
                    AppUtility.Singleton<GameDataCenter>.GetInstance().m_petEatData.newpet = pet;

                    MGResouce.LoadUIData ud = new MGResouce.LoadUIData("PetEatResultPanel",
                        "PetEatResultPanel", "PetEatResultPanel",gameGlobal.ShowPeteat);
                    ud.isMask = false;
                    MGResouce.BundleMgr.Instance.LoadUI(ud);

                    // Clears the upgrade panel's material selection after the result popup has
                    // been requested.
                    gameGlobal.g_petPanel.upgradepanel.AllSelectCancel();
                   
                }
                // Guide step 23 needs both the player level and the fed pet's level to reach the
                // level of the minimum-level row with key 16. Example: if that row says 10, a
                // level-12 player whose pet reaches 10 triggers guide 2302, but a pet at 9 does
                // not.
                GameLogical.MinLevelMoudleData mlmd = (GameLogical.MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(16, common.CsvType.CSV_TYPE_MINLEVEL);
                if(AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.lv >= mlmd.level)
                {
                    if(NewPlayerGuide.m_OptinalStep.Contains("23"))
                    {
                        if (pet.lv >= mlmd.level)
                        {
                            NewPlayerGuide.curGuide = 2302;
                            NewPlayerGuide.CheckGuide2((NewPlayerGuide.GuideType)NewPlayerGuide.curGuide);
                            Dictionary<string, object> dict = new Dictionary<string, object>();
                            dict.Add("step", 23);
                            // Removing "23" from m_OptinalStep before the GUIDE_NEXTSTEP message
                            // means later feeding responses no longer match this step.
                            NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("23", string.Empty);
                            main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dict);
                        }
                    }
                }

                // Step 15 is checked the same way, against the row with key 32 and guide 1502. The
                // two checks are independent, so one response can advance both steps.
                mlmd = (GameLogical.MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(32, common.CsvType.CSV_TYPE_MINLEVEL);
                if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.lv >= mlmd.level)
                {
                    if (NewPlayerGuide.m_OptinalStep.Contains("15"))
                    {
                        if (pet.lv >= mlmd.level)
                        {
                            NewPlayerGuide.curGuide = 1502;
                            NewPlayerGuide.CheckGuide2((NewPlayerGuide.GuideType)NewPlayerGuide.curGuide);
                            Dictionary<string, object> dict = new Dictionary<string, object>();
                            dict.Add("step", 15);
                            NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("15", string.Empty);
                            main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dict);
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Replaces the whole pet store: petBassList is cleared, then every received summary goes
		/// back in through AddPetBass rather than List.Add.
		/// </summary>
		public static void ShowAllPet(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string,object> dict = data as Dictionary<string, object>;
				List<object> petBasslist = dict["petBaseInfoList"] as List<object>;
				AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Clear();
				for(int i=0;i<petBasslist.Count;i++)
				{
					PetBaseInfoDto petBassDto = new PetBaseInfoDto(petBasslist[i] as Dictionary<string, object>);
					AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petBassDto);
				}
			}
		}

		/// <summary>
		/// Makes the received pet the current selection, then routes by GameDataCenter.petShowPage
		/// to the info, equip or pet-strengthen view.
		/// </summary>
		public static void ShowPet(string errorCode, object data)
		{
			if(errorCode == "0")
			{
                Dictionary<string, object> dict = data as Dictionary<string, object>;
				PetDto pet = new PetDto(dict["petDto"] as Dictionary<string ,object>);
                // The skill list is read again from the nested petDto dictionary and assigned
                // after construction, so pet.skillDtoList always holds PetSkillDto objects built
                // here.
                List<object> skillList = (dict["petDto"] as Dictionary<string, object>)["skillDtoList"] as List<object>;
                List<PetSkillDto> petSkilllist = new List<PetSkillDto>();
                for (int i = 0; i < skillList.Count; i++)
                {
                    petSkilllist.Add(new PetSkillDto(skillList[i] as Dictionary<string, object>));
                }
                pet.skillDtoList = petSkilllist;
				AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet = pet;


                // A pet opened from the sell screen only shows its info page, with PetSold as the
                // back target, and returns before petList or any other panel is touched.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.SoldPet)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().lastPageType = PetInfoUI2.LastPage.PetSold;
                    gameGlobal.ShowPetInfo();
                    return;
                }
                if (!AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Contains(pet))
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Add(pet);
                // The add-goods panel is refreshed only if it exists.
                if (gameGlobal.g_AddGoodPanel != null)
                {
                    gameGlobal.g_AddGoodPanel.UpdatePetInfo();
                }
                // This first chain turns an entry state into a page state. EnterEquip opens the
                // equip page and becomes EquipPage; EnterPet requests the PetStrengthUI bundle
                // with ShowPetPanel as the callback and becomes PetPage.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.EnterEquip)
                {
                    gameGlobal.ShowEquipPage();
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.EquipPage;
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.EnterPet)
                {
                    MGResouce.LoadUIData ld = new MGResouce.LoadUIData("PetStrengthUI", "PetStrengthUI", "PetPanel", gameGlobal.ShowPetPanel);

                    MGResouce.BundleMgr.Instance.LoadUI(ld);
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage = GameDataCenter.ShowPageType.PetPage;
                }


                // This second chain sees the state just set in the same call. For example,
                // EnterEquip ends as EquipPage, so the strengthen panel's operationType.Update(0,
                // null) runs at once if that panel exists. A page that was already EquipPage or
                // PetPage only gets this refresh.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.EquipPage)
                {
                    if (gameGlobal.g_StrengthenEQP != null)
                    {
                        gameGlobal.g_StrengthenEQP.operationType.Update(0, null);
                    }

                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.PetPage)
                {
                    if (gameGlobal.g_petPanel != null)
                    {

                        gameGlobal.g_petPanel.UpdateChangePet();
                    }
                }
                else if (AppUtility.Singleton<GameDataCenter>.GetInstance().petShowPage == GameDataCenter.ShowPageType.Formation)
                {
                    // Formation opens the info page with PetFormation recorded as the page to
                    // return to.
                    AppUtility.Singleton<GameDataCenter>.GetInstance().lastPageType = PetInfoUI2.LastPage.PetFormation;
                    gameGlobal.ShowPetInfo();
                }
			}
		}



		/// <summary>
		/// Applies a pet training result: it replaces the current pet, stores three temporary stat
		/// bonuses, and refreshes whichever pet view is open.
		/// </summary>
		public static void PetSkillUp(string errorCode, object data)
		{
			if(errorCode == "0")
			{

                Dictionary<string, object> dict = data as Dictionary<string, object>;
                PetDto pet = new PetDto(dict["petDto"] as Dictionary<string, object>);

			    AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet = pet;
			    

			    // The selected summary from m_equipStrDat goes to UpdatePetData, which replaces
			    // the petList entry and copies fields into this summary only while the pet panel
			    // is hidden.
			    PetBaseInfoDto petbaseInfoDto = AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectedPet;

                UpdatePetData(pet, petbaseInfoDto);

			    // All three bonuses must arrive as boxed ints; the unboxing casts throw on a
			    // missing key or another numeric type.
			    AppUtility.Singleton<GameDataCenter>.GetInstance().petPropertyUpData.curAddSpellTmp = (int)dict["curAddSpellTmp"];
                AppUtility.Singleton<GameDataCenter>.GetInstance().petPropertyUpData.curAddHpTmp = (int)dict["curAddHpTmp"];
			    AppUtility.Singleton<GameDataCenter>.GetInstance().petPropertyUpData.curAddAttackTmp = (int)dict["curAddAttackTmp"];


			    // With the pet panel hidden, only the wash UI's result label is updated; with it
			    // shown, the panel data is refreshed and the power-up animation plays.
			    if (!NGUITools.GetActive(gameGlobal.g_petPanel.gameObject))
			    {
			        gameGlobal.g_petUI.washPetUI.UpdateResultLabel();
			    }
			    else
			    {
			        gameGlobal.g_petPanel.UpdatePetDate();

			        AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();
			    }
			   
			}
		}

        /// <summary>
        /// Applies an evolve result. It removes and updates inventory items, replaces the current
        /// pet, drops the material pets, raises the refine count and opens the EvolveTips popup.
        /// </summary>
        public static void ChangePet(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // Saved before curSelectPet is replaced below, so EvoPetData keeps the pet as it
                // was before evolving.
                gameGlobal.EvoPetData = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;

                Dictionary<string, object> dict = data as Dictionary<string, object>;

                if (dict.ContainsKey("delItems"))
                {
                    List<object> idList = dict["delItems"] as List<object>;
                    List<int> ids = new List<int>();

                    // Removal stops at the first element that is not a string. Example: ids ["a",
                    // 5, "b"] remove only "a".
                    for (int i = 0; i < idList.Count; i++)
                    {
                        if (!(idList[i] is string))
                        {
                            break;
                        }
                        else
                        {
                            AppUtility.Singleton<GameDataCenter>.GetInstance().OnReceiveRemoveOneID((string)idList[i]);
                        }
                    }
                }
                // Every updated item is built and passed to OnReceiveUpdateOneItem in server
                // order; an empty list changes nothing.
                if (dict.ContainsKey("updateItems"))
                {
                    List<object> itemList = dict["updateItems"] as List<object>;
                    ItemDto item = null;
                    if (itemList.Count != 0)
                    {
                        for (int i = 0; i < itemList.Count; i++)
                        {
                            item = new ItemDto(itemList[i] as Dictionary<string, object>);
                            AppUtility.Singleton<GameDataCenter>.GetInstance().OnReceiveUpdateOneItem(item);
                        }
                    }
                }

                PetDto pet = new PetDto(dict["petDto"] as Dictionary<string, object>);
                AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet = pet;




               

                PetBaseInfoDto petbaseInfoDto = AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.selectedPet;

                // UpdatePetData runs only when a summary is selected; with none selected, petList
                // does not get the new pet through this path.
                if (petbaseInfoDto != null)
                {
                    UpdatePetData(pet, petbaseInfoDto);

                }

                // The pets chosen as evolve material in the evolve panel are removed from
                // petBassList with List.Remove.
                List<PetBaseInfoDto> petlist = gameGlobal.g_petPanel.evolvePanel.selectPetList;

                Debug.Log("petlist count: " + AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count);

                foreach (PetBaseInfoDto petBacinfo in petlist)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Remove(petBacinfo);

                }

                // Every summary in petBassList whose id equals the evolved pet's id has
                // refineryCount raised by one, for example 2 becomes 3.
                for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; j++)
                {
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[j].id == pet.id)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList[j].refineryCount++;
                    }
                }

                // The evolve panel is refreshed after the list changes above, then the power-up
                // animation plays.
                gameGlobal.g_petPanel.evolvePanel.UpdateEvolvePet();
               
                AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();

                // The tips popup is requested without a mask, with ShowEvoTipsUI as the callback,
                // after all data is in place.
                MGResouce.LoadUIData ld = new MGResouce.LoadUIData();
                ld.name = "EvolveTips";
                ld.packName = "EvolveTips";
                ld.scriptName = "EvoTips";
                ld.isMask = false;

                ld.LoadUICallBack = gameGlobal.ShowEvoTipsUI;

                MGResouce.BundleMgr.Instance.LoadUI(ld);
            }
        }

        /// <summary>
        /// Only stores the change-result DTO in petChangeData; no view is refreshed here.
        /// </summary>
        public static void ChangePetResult(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;

                PetShowChangeResultDto petShowChange =
                      new PetShowChangeResultDto(dict["petChangeResultDto"] as Dictionary<string, object>);

                AppUtility.Singleton<GameDataCenter>.GetInstance().petChangeData = petShowChange;
            }
        }

        /// <summary>
        /// Uses seat as an index into recruitPetList and removes the entry only when seat is below
        /// Count. Example: with 3 entries, seat 2 removes the last one and seat 3 leaves the list
        /// unchanged. The recruit UI is shown either way.
        /// </summary>
        public static void RemoveRecuitPet(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                int seat = (int)dict["seat"];
                if (seat < AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.Count)
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().recruitPetList.RemoveAt(seat);
                }

                gameGlobal.g_recruitPetUI.show();

            }
		}

		/// <summary>
		/// Stores an upgraded pet skill and takes the consumed pets out of petBassList. The UI that
		/// supplies the index and the consumed pets depends on which skill view is open.
		/// </summary>
		public static void UpgradePetSkill(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				PetSkillDto petskillDto = new PetSkillDto(dict["petSkillDto"] as Dictionary<string ,object>);

                // If the pet panel's SkillObj is active, skillUpPanel supplies the skill index and
                // the eaten pets; otherwise g_petUI.skillUpUI does. The new skill replaces
                // curSelectPet.skillDtoList at that index.
                if (NGUITools.GetActive(gameGlobal.g_petPanel.SkillObj.gameObject))
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.skillDtoList[gameGlobal.g_petPanel.skillUpPanel.currentIndex] = petskillDto;

                    List<PetBaseInfoDto> petBaseInfoDto = gameGlobal.g_petPanel.skillUpPanel.skillEatpetList;

                    foreach (PetBaseInfoDto petBacinfo in petBaseInfoDto)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Remove(petBacinfo);
                    }

                    // UpDateFormServer refreshes the panel from the data just written, and then
                    // the power-up animation plays.
                    gameGlobal.g_petPanel.skillUpPanel.UpDateFormServer();
                    AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();
                     
                }
                else
                {
                    AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.skillDtoList[gameGlobal.g_petUI.skillUpUI.currentIndex] = petskillDto;

                    List<PetBaseInfoDto> petBaseInfoDto = gameGlobal.g_petUI.skillUpUI.selectedPets;

                    foreach (PetBaseInfoDto petBacinfo in petBaseInfoDto)
                    {
                        AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Remove(petBacinfo);
                    }

                    // If any consumed pet is also the grade-up panel's selected pet, that
                    // selection and its list are cleared, so the grade-up view no longer refers to
                    // a pet removed from petBassList.
                    for (int i = 0; i < gameGlobal.g_petUI.skillUpUI.selectedPets.Count; i++)
                    {
                        if (gameGlobal.g_petUI.skillUpUI.selectedPets[i] == gameGlobal.g_petUI.petGradeUpUI.selectedPet)
                        {
                            gameGlobal.g_petUI.petGradeUpUI.selectedPet = null;
                            gameGlobal.g_petUI.petGradeUpUI.selectedPets.Clear();
                        }
                    }

                    // The skill-up selection is cleared before RefleshSkillUI, so the refreshed
                    // view starts with no pets chosen.
                    gameGlobal.g_petUI.skillUpUI.selectedPets.Clear();
                    gameGlobal.g_petUI.skillUpUI.RefleshSkillUI();
                }
			}
		}

		//强化装备
		public static void EquipmentStrong(string errorCode, object data)
		{
			// Applies inventory changes, then the strengthened equipment, then the upgrade effect
			// for the current pet, and may advance guide steps 16 and 21.
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;

                if (dict.ContainsKey("delItems"))
                {
                    List<object> removeIdlist = dict["delItems"] as List<object>;
                    List<int> ids = new List<int>();
                    // Deleted ids go to the strengthen panel one by one, and processing stops at
                    // the first element that is not a string.
                    for (int i = 0; i < removeIdlist.Count; i++)
                    {
                        if (!(removeIdlist[i] is string))
                        {
                            break;
                        }
                        else
                        {
                            gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneID((string)removeIdlist[i]);
                        }
                    }
                }
                if (dict.ContainsKey("updateItems"))
                {
                    // Only the first element of updateItems is applied; an empty list leaves item
                    // null, so nothing is sent.
                    List<object> itemList = dict["updateItems"] as List<object>;
                    ItemDto item = null;
                    if (itemList.Count != 0)
                    {
                        item = new ItemDto(itemList[0] as Dictionary<string, object>);
                    }
                    if (item != null)
                    {
                        gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneItem(item);
                    }
                }
				// petEquipmentDto is required; the panel gets it after the item changes above, and
				// UpgradeEffect is keyed by curSelectPet.id.
				PetEquipmentDto equipment = new PetEquipmentDto(dict["petEquipmentDto"] as Dictionary<string, object>);
                gameGlobal.g_StrengthenEQP.OnReceiveUpdateMessage(equipment);
                string petId = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
                Dictionary<string, object> callbackdata = new Dictionary<string, object>();
                callbackdata["petId"] = petId;
                gameGlobal.g_StrengthenEQP.UpgradeEffect(AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id);

                // Guide 16 needs the equipment level to reach the level of the minimum-level row
                // with key 12 plus 5. Example: if that row says 10, equipment at level 15 triggers
                // guide 1602, but level 14 does not.
                GameLogical.MinLevelMoudleData mlmd = (GameLogical.MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(12, common.CsvType.CSV_TYPE_MINLEVEL);
                if (equipment.lv >= mlmd.level + 5)
                {
                    if (NewPlayerGuide.m_OptinalStep.Contains("16"))
                    {
                        NewPlayerGuide.curGuide = 1602;
                        NewPlayerGuide.CheckGuide2((NewPlayerGuide.GuideType)NewPlayerGuide.curGuide);
                        Dictionary<string, object> dictnext = new Dictionary<string, object>();
                        dictnext.Add("step", 16);
                        // The step is removed from m_OptinalStep before GUIDE_NEXTSTEP is sent, so
                        // a later strengthen response no longer matches it.
                        NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("16", string.Empty);
                        main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dictnext);
                    }
                }
                // Guide 21 needs the player level to reach the row with key 17, and the equipment
                // to have at least one hole.
                mlmd = (GameLogical.MinLevelMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(17, common.CsvType.CSV_TYPE_MINLEVEL);
                if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.lv >= mlmd.level)
                {
                    if (equipment.hole >= 1)
                    {
                        if (NewPlayerGuide.m_OptinalStep.Contains("21"))
                        {
                            NewPlayerGuide.curGuide = 2102;
                            NewPlayerGuide.CheckGuide2((NewPlayerGuide.GuideType)NewPlayerGuide.curGuide);
                            Dictionary<string, object> dictnext = new Dictionary<string, object>();
                            dictnext.Add("step", 21);
                            NewPlayerGuide.m_OptinalStep = NewPlayerGuide.m_OptinalStep.Replace("21", string.Empty);
                            main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dictnext);
                        }
                    }
                }
			}
		}

		/// <summary>
		/// Passes the same payload to EquipmentStrong. A quality-upgrade response therefore needs
		/// petEquipmentDto, may carry the same item keys, and can trigger the same guide steps.
		/// </summary>
		public static void UpgradeEquipmentQuality(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				EquipmentStrong(errorCode,data);
			}
		}

		//宝石镶嵌
		public static void PetEquipmentMosaic(string errorCode, object data)
		{
			// Applies a gem inlay on pet equipment: one item change, then the equipment update,
			// then a success tip.
			if(errorCode == "0")
			{
                RescourseMgr.GetInstance().GetGameObjectResource("DefenceTower");
                Dictionary<string, object> dict = data as Dictionary<string, object>;

                // updateItem takes precedence: delItem is read only when updateItem is absent. The
                // direct cast throws InvalidCastException if updateItem is not a dictionary, where
                // `as` would give null.
                if (dict.ContainsKey("updateItem"))
                {
                    Dictionary<string, object> itemDict = (Dictionary<string, object>)dict["updateItem"];
                    AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(itemDict);
                    ItemDto item = new ItemDto(itemDict);
                    if (item != null)
                    {
                        gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneItem(item);
                    }
                }
                else if (dict.ContainsKey("delItem"))
                {
                    // ToString() turns the stored value into the id text passed to the strengthen
                    // panel.
                    string delItem = dict["delItem"].ToString();
                    gameGlobal.g_StrengthenEQP.OnReceiveUpdateOneID(delItem);
                }

                // The equipment is required, and the success tip text comes from the string table
                // entry ID_Equipment_MosaIC_Success.
                PetEquipmentDto equipment = new PetEquipmentDto(dict["petEquipmentDto"] as Dictionary<string, object>);
                gameGlobal.g_StrengthenEQP.OnReceiveUpdateMessage(equipment);

                
               
                
                gameGlobal.g_tipOneButtom.Show(gameGlobal.GetStr((int)GameStringLanguage.str_id.ID_Equipment_MosaIC_Success));  


                Debug.Log(data.ToString());


                

                
			}
		}
		//角色镶嵌
		public static void PlayerEquipmentMosaic(string errorCode, object data)
		{
			// Applies a gem inlay on player equipment. Here the equipment goes to the dress-up UI
			// before the item change, which is the reverse of the pet version's order.
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				PlayerEquipmentDto equipment = new PlayerEquipmentDto(dict["playerEquipmentDto"] as Dictionary<string, object>);

                gameGlobal.g_PlayerInfoUI.playerDressUpUI.OnReceiveUpdateMessage(equipment);

                // As in the pet version, updateItem takes precedence over delItem, and the direct
                // cast throws if the value is not a dictionary.
                if (dict.ContainsKey("updateItem"))
                {
                    Dictionary<string, object> itemDict = (Dictionary<string, object>)dict["updateItem"];


                    AppUtility.Singleton<common.debug>.GetInstance().CheckNotNull(itemDict);
                    ItemDto item = new ItemDto(itemDict);
                    if (item != null)
                    {
                        gameGlobal.g_PlayerInfoUI.playerDressUpUI.OnReceiveUpdateOneItem(item);
                    }

                }
                else if (dict.ContainsKey("delItem"))
                {
                    string delItem = dict["delItem"].ToString();
                    gameGlobal.g_PlayerInfoUI.playerDressUpUI.OnReceiveUpdateOneID(delItem);
                }
			}
		}

		public static void UpgradeBuild(string errorCode, object data)
		{
			if(errorCode == "0")
			{
			}
		}

		/// <summary>
		/// Builds RecommendFriendDto objects from recfriends in server order and hands the whole
		/// list to the recommend view.
		/// </summary>
		public static void FriendRecommend(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				List<object> objRecomendlist = dict["recfriends"] as List<object>;
				List<RecommendFriendDto> recommendFriendlist = new List<RecommendFriendDto>();
				for(int i=0;i<objRecomendlist.Count;i++)
				{
					RecommendFriendDto petbasspack = new RecommendFriendDto(objRecomendlist[i] as Dictionary<string, object>);
					recommendFriendlist.Add(petbasspack);
				}
				gameGlobal.g_FriendUI.m_FriendRecommend.OnReceiveUpdateMessage(recommendFriendlist);
			}
		}

		/// <summary>
		/// The static FriendUI.FriendUISelect decides the follow-up. With "Search", the search
		/// result is removed; otherwise the recommend list is refreshed, but only if that view
		/// exists.
		/// </summary>
		public static void FriendAdd(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				if(FriendUI.FriendUISelect == "Search")
				{
					gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
				}
				else if(gameGlobal.g_FriendUI.m_FriendRecommend != null)
				{
					gameGlobal.g_FriendUI.m_FriendRecommend.Refresh();
					Debug.Log(data);
				}
			}
		}

		/// <summary>
		/// Stores the friend count, the maximum count and a new friend list, then opens the friend
		/// UI or fills the shop's send list as needed.
		/// </summary>
		public static void FriendDefalt(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				List<object> objRecomendlist = dict["friendDtos"] as List<object>;
				// friendCount and maxCount must be boxed ints, because the unboxing casts throw
				// otherwise.
				AppUtility.Singleton<GameDataCenter>.GetInstance().friendcount = (int)dict["friendCount"];
				AppUtility.Singleton<GameDataCenter>.GetInstance().friendMaxcount = (int)dict["maxCount"];
				List<FriendDto> FriendlList = new List<FriendDto>();
				for(int i=0;i<objRecomendlist.Count;i++)
				{
					FriendDto friendDto = new FriendDto(objRecomendlist[i] as Dictionary<string, object>);
					FriendlList.Add(friendDto);
				}
                // FriendData and the shop's m_sendItem.Init receive the same list object built
                // here.
                AppUtility.Singleton<GameDataCenter>.GetInstance().FriendData = FriendlList; 

                // The friend UI bundle is loaded only when friendUIShow is set. Otherwise only the
                // data and the shop list are updated.
                if (AppUtility.Singleton<GameDataCenter>.GetInstance().friendUIShow)
                {
                    MGResouce.LoadUIData ld = new MGResouce.LoadUIData();
                    ld.name = "UI";
                    ld.packName = "Friend";
                    ld.scriptName = "FriendUI";
                    ld.LoadUICallBack = gameGlobal.ShowFriendUI;
                    MGResouce.BundleMgr.Instance.LoadUI(ld);
                }
                if (gameGlobal.g_Shop != null)
                {
                    gameGlobal.g_Shop.m_sendItem.Init(FriendlList);
                }
			}
		}

		/// <summary>
		/// Converts applyFriends into RecommendFriendDto objects and passes them to the application
		/// view.
		/// </summary>
		public static void FriendApplication(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				List<object> objRecomendlist = dict["applyFriends"] as List<object>;
				List<RecommendFriendDto> FriendApplyDto = new List<RecommendFriendDto>();
				for(int i=0;i<objRecomendlist.Count;i++)
				{
					RecommendFriendDto friendApplyDto = new RecommendFriendDto(objRecomendlist[i] as Dictionary<string, object>);
					FriendApplyDto.Add(friendApplyDto);
				}
				gameGlobal.g_FriendUI.m_FriendAplication.OnReceiveUpdateMessage(FriendApplyDto);
			}
		}

		public static void FriendAgree(string errorCode, object data)
		{
			if(errorCode == "0")
			{
				// Removes the accepted application from the application view.
				gameGlobal.g_FriendUI.m_FriendAplication.DelItem();
			}
		}

		public static void FriendClean(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				// Clears the application view's list.
				gameGlobal.g_FriendUI.m_FriendAplication.CleanIten();
			}
		}

		/// <summary>
		/// Reloads the friend list by calling the default tab's click handler with the button found
		/// at NGUIPixelFix/Button/Defalt. If that child is missing, FindChild returns null and
		/// .gameObject throws.
		/// </summary>
		public static void FriendDel(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				if(gameGlobal.g_FriendUI != null) 
				{
					gameGlobal.g_FriendUI.DefaltOnClick(gameGlobal.g_FriendUI.transform.FindChild("NGUIPixelFix/Button/Defalt").gameObject);
				}
			}
		}

		/// <summary>
		/// An empty payload dictionary means the search found no player, so the search view is
		/// cleared instead of filled.
		/// </summary>
		public static void FriendSearch(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				if(dict.Count != 0)
				{
					RecommendFriendDto friendApplyDto = new RecommendFriendDto(dict["playerInfo"] as Dictionary<string, object>);
					gameGlobal.g_FriendUI.m_FriendSearch.OnReceiveUpdateMessage(friendApplyDto);
				}
				else
				{
					gameGlobal.g_FriendUI.m_FriendSearch.DelFriend();
				}
			}
		}

		public static void FriendInfo(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				// friendDto is required and goes straight to the friend information view.
				FriendDto FrienDto = new FriendDto(dict["friendDto"] as Dictionary<string, object>);
				gameGlobal.g_FriendUI.m_FriendInformation.OnReceiveUpdateMessage(FrienDto);
			}
		}

		public static void FriendGetExp(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				Dictionary<string, object> dict = data as Dictionary<string, object>;
				// Replaces the whole playerData with the returned PlayerDto before the friend view
				// plays GetExp.
				PlayerDto PlayerDto = new PlayerDto(dict["playerDto"] as Dictionary<string, object>);
				AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = PlayerDto;
				gameGlobal.g_FriendUI.m_FriendDefalt.GetExp();
			}
		}

		/// <summary>
		/// MainManuInfo is a text of tags, each followed by a comma, and "Friend," is appended only
		/// once. The main menu's friend marker is still activated and friendIsshow set on every
		/// request.
		/// </summary>
		public static void FriendRequest(string errorcode, object data)
		{
			if(errorcode == "0")
			{
				if(!gameGlobal.MainManuInfo.Contains("Friend"))
				{
					gameGlobal.MainManuInfo += "Friend,";
				}

				if(gameGlobal.g_mainUI != null)
				{
					gameGlobal.g_mainUI.FriendInfo.gameObject.SetActive(true);
				}

				AppUtility.Singleton<GameDataCenter>.GetInstance().friendIsshow = true;
			}
		}

        /// <summary>
        /// Converts lightDtoList into LightDto objects and stores them before requesting the IHUI
        /// bundle. That order means the data is already present when ShowHandBookUI is used as the
        /// load callback.
        /// </summary>
        public static void HandbookShow(string errorcode, object data)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                List<object> lightObjlist = dict["lightDtoList"] as List<object>;
                List<LightDto> lightDtolist = new List<LightDto>();
                for (int i = 0; i < lightObjlist.Count; i++)
                {
                    LightDto objLight = new LightDto(lightObjlist[i] as Dictionary<string, object>);
                    lightDtolist.Add(objLight);
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().HanbookLightList = lightDtolist;
                MGResouce.LoadUIData ld = new MGResouce.LoadUIData();
                ld.name = "IHUI";
                ld.packName = "IllustratedHandbook";
                ld.scriptName = "HandBookUI";
                ld.LoadUICallBack = gameGlobal.ShowHandBookUI;
                MGResouce.BundleMgr.Instance.LoadUI(ld);
            }
        }

        /// <summary>
        /// Stores the mails from "list" before requesting the MailsUI bundle, with ShowMailUI as
        /// the callback.
        /// </summary>
        public static void ViewMail(string errorcode, object data)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> dict = data as Dictionary<string, object>;
                List<object> mailObjlist = dict["list"] as List<object>;
                List<EmailDto> mailDtolist = new List<EmailDto>();
                for (int i = 0; i < mailObjlist.Count; i++)
                {
                    EmailDto objLight = new EmailDto(mailObjlist[i] as Dictionary<string, object>);
                    mailDtolist.Add(objLight);
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().emailList = mailDtolist;
                MGResouce.LoadUIData ld = new MGResouce.LoadUIData();
                ld.name = "MailsUI";
                ld.packName = "MailsUI";
                ld.scriptName = "MailUI";
                ld.LoadUICallBack = gameGlobal.ShowMailUI;
                MGResouce.BundleMgr.Instance.LoadUI(ld);
            }

        }
        public static void ReadMail(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                // Shows the detail of the mail already selected in the mail view.
                gameGlobal.g_MailUI.m_Mail.Detail();
            }
        }
        public static void DeleteMail(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                // The static MailUI.m_DeleteType chooses between deleting all mails and deleting
                // only the current one.
                if (MailUI.m_DeleteType)
                {
                    gameGlobal.g_MailUI.m_Mail.DeleteAllMail();
                }
                else
                {
                    gameGlobal.g_MailUI.m_Mail.DeleteMail();
                }

            }
        }
        /// <summary>
        /// Claims mail attachments: it replaces playerData, adds pets, updates or adds pack items,
        /// then refreshes and removes the mail in the view.
        /// </summary>
        public static void GetAffix(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> Maildict = date as Dictionary<string, object>;
                PlayerDto PlayerDto = new PlayerDto(Maildict["playerDto"] as Dictionary<string, object>);
                // The addPetList, updateItems and addItems keys must exist because the indexer
                // throws on a missing key; a null value or a non-list value is skipped through
                // `as` and the null checks.
                List<object> objAddPet = Maildict["addPetList"] as List<object>;
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerData = PlayerDto;

                if (objAddPet != null)
                {
                    for (int i = 0; i < objAddPet.Count; i++)
                    {
                        PetBaseInfoDto petbasspack = new PetBaseInfoDto(objAddPet[i] as Dictionary<string, object>);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);
                    }
                }

                List<object> objUpdataItem = Maildict["updateItems"] as List<object>;
                if (objUpdataItem != null)
                {
                    for (int i = 0; i < objUpdataItem.Count; i++)
                    {
                        ItemDto item = new ItemDto((Dictionary<string, object>)objUpdataItem[i]);
                        // An updated item replaces the first pack item with the same itemconfigId.
                        // An updated item with no match in the pack is not added.
                        for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; j++)
                        {
                            if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j].itemconfigId == item.itemconfigId)
                            {
                                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j] = item;
                                break;
                            }
                        }
                    }
                }
                List<object> objAddItem = Maildict["addItems"] as List<object>;
                if (objAddItem != null)
                {
                    for (int i = 0; i < objAddItem.Count; i++)
                    {
                        ItemDto item = new ItemDto((Dictionary<string, object>)objAddItem[i]);
                        AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(item);
                    }
                }
                // GetMail runs before DeleteMail, so the claim is shown before the mail leaves the
                // view.
                gameGlobal.g_MailUI.m_Mail.GetMail();
                gameGlobal.g_MailUI.m_Mail.DeleteMail();
            }
        }
        public static void NewMail(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                // Appends "Mail," to MainManuInfo once. The mail marker is activated only on that
                // first notice, and only if the main UI exists at that moment.
                if (!gameGlobal.MainManuInfo.Contains("Mail"))
                {
                    gameGlobal.MainManuInfo += "Mail,";
                    if (gameGlobal.g_mainUI != null)
                    {
                        gameGlobal.g_mainUI.MailInfo.gameObject.SetActive(true);
                    }
                }
            }

        }

        public static void GuideStep(string errorcode, object date)
        {
            if (errorcode == "0")
            {
            }
        }
		public static void SelectOver(string errorcode, object date)
		{
			if(errorcode == "0")
			{
                // Clears the guide flag, adds the chosen starter pet through AddPetBass, then
                // shows the main game before hiding the selection screen.
                NewPlayerGuide.isGuide = false;
				Dictionary<string, object> dict = date as Dictionary<string, object>;
				PetBaseInfoDto petbasspack = new PetBaseInfoDto(dict["petBaseInfoDto"] as Dictionary<string, object>);
				AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);
                gameGlobal.GameMainShow();
				gameGlobal.g_petSelect.hide();
			}
		}

		public static void ClearBuildCd(string errorcode, object date)
		{
			if(errorcode == "0")
			{
				// Runs only when the tower panel and its current building exist. The cooldown end
				// time becomes the string "0" before UpdateMoney refreshes the panel.
				if (gameGlobal.g_BuildingTower != null && gameGlobal.g_BuildingTower.m_CurBuildDto != null)
				{
					gameGlobal.g_BuildingTower.m_CurBuildDto.cdEndTime = "0";
					gameGlobal.g_BuildingTower.UpdateMoney();
				}
			}
		}
        /// <summary>
        /// Applies a lottery draw. Every section is optional and runs in a fixed order: added
        /// items, updated items, added pets, deleted items, then the reward animation.
        /// </summary>
        public static void LotteryOpen(string error, object date)
        {
			if(error == "0")
			{
                Dictionary<string, object> dict = date as Dictionary<string, object>;
                if (dict.ContainsKey("addItems"))
                {
                    List<object> objAddlist = dict["addItems"] as List<object>;
                    if (objAddlist != null)
                    {
                        for (int i = 0; i < objAddlist.Count; i++)
                        {
                            ItemDto item = new ItemDto(objAddlist[i] as Dictionary<string, object>);
                            // Added items are appended to the pack without checking for an
                            // existing entry with the same itemconfigId.
                            AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(item);
                        }
                    }
                }
                if (dict.ContainsKey("updateItems"))
                {
                    List<object> objUpdatelist = dict["updateItems"] as List<object>;
                    if (objUpdatelist != null)
                    {
                        for (int i = 0; i < objUpdatelist.Count; i++)
                        {
                            ItemDto item = new ItemDto(objUpdatelist[i] as Dictionary<string, object>);
                            // An update replaces the first pack item with the same itemconfigId,
                            // which may be one appended just above. An update with no match is
                            // dropped.
                            for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; j++)
                            {
                                if (AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j].itemconfigId == item.itemconfigId)
                                {
                                    AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j] = item;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (dict.ContainsKey("addPets"))
                {
                    List<object> objPetAddlist = dict["addPets"] as List<object>;
                    if (objPetAddlist != null)
                    {
                        for (int i = 0; i < objPetAddlist.Count; i++)
                        {
                            PetBaseInfoDto petbasspack = new PetBaseInfoDto(objPetAddlist[i] as Dictionary<string, object>);
                            AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);
                        }
                    }
                }
                if (dict.ContainsKey("delItems"))
                {
                    List<object> objDeletlist = dict["delItems"] as List<object>;
                    if (objDeletlist != null)
                    {
                        for (int i = 0; i < objDeletlist.Count; i++)
                        {
                            // The (string) cast throws if a deleted id is not a string; each id
                            // goes to OnReceiveRemoveOneID.
                            string str = (string)objDeletlist[i];
                            AppUtility.Singleton<GameDataCenter>.GetInstance().OnReceiveRemoveOneID(str);
                        }
                    }
                }
                if (dict.ContainsKey("rewardDto"))
                {
                    // rewardDto must be a list when present; the animation receives the rewards in
                    // server order.
                    List<object> objNewReward = dict["rewardDto"] as List<object>;
                    List<LotteryRewardDto> newReward = new List<LotteryRewardDto>();
                    for (int i = 0; i < objNewReward.Count; i++)
                    {
                        LotteryRewardDto NewReward = new LotteryRewardDto(objNewReward[i] as Dictionary<string, object>);
                        newReward.Add(NewReward);
                    }
                    gameGlobal.g_activitys.m_Lottery.ShowAnima(newReward);
                }
			}
            else
            {
                // On any non-"0" code the lottery view is switched back with
                // SwitchInterface(false).
                gameGlobal.g_activitys.m_Lottery.SwitchInterface(false);                

            }
        }
        public static void ActivityShow(string errorcode, object date)
        {
			if(errorcode == "0")
			{
                Dictionary<string, object> dict = date as Dictionary<string, object>;
                List<object> objNoticelist = null;
                // notices is optional. When it is absent or null, an empty list is still stored
                // and the activity view is still initialised.
                if (dict.ContainsKey("notices"))
                {
                    objNoticelist = dict["notices"] as List<object>;
                }
                List<NoticeDto> Noticelist = new List<NoticeDto>();
                if(objNoticelist != null)
                {
                    for (int i = 0; i < objNoticelist.Count; i++)
                    {
                        NoticeDto objLight = new NoticeDto(objNoticelist[i] as Dictionary<string, object>);
                        Noticelist.Add(objLight);
                    }
                }

                AppUtility.Singleton<GameDataCenter>.GetInstance().activityList = Noticelist;
                gameGlobal.g_activitys.m_Activity.Init();
			}
            
        }

        public static void VipView(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                // vipDto is required. The activity and main views each refresh their VIP display
                // only if they exist.
                Dictionary<string, object> dict = date as Dictionary<string, object>;
                VipDto vipDto = new VipDto(dict["vipDto"] as Dictionary<string, object>);
                AppUtility.Singleton<GameDataCenter>.GetInstance().vipDto = vipDto;

                if (gameGlobal.g_activitys != null)
                {
                    gameGlobal.g_activitys.m_Vip.SetVip();
                }
                if (gameGlobal.g_mainUI != null)
                {
                    gameGlobal.g_mainUI.SetVip();
                }
            }
            
 
        }
        public static void DayReward(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                if (gameGlobal.g_activitys != null)
                {
                    // Marks the daily benefit as received in the VIP view, if the activity UI
                    // exists.
                    gameGlobal.g_activitys.m_Vip.ReceiveFL();
                }
               
            }
        }
        public static void LvReward(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> dict = date as Dictionary<string, object>;

                // Pets rewarded for a level go into the store through AddPetBass before the VIP
                // view's ReceiveLB runs.
                if (dict.ContainsKey("petlist"))
                {
                    List<object> objPetlist = dict["petlist"] as List<object>;
                    if (objPetlist != null)
                    {
                        for (int i = 0; i < objPetlist.Count; i++)
                        {
                            PetBaseInfoDto petbasspack = new PetBaseInfoDto(objPetlist[i] as Dictionary<string, object>);
                            AppUtility.Singleton<GameDataCenter>.GetInstance().AddPetBass(petbasspack);
                        }
                    }
                }

                if (gameGlobal.g_activitys != null)
                {
                    gameGlobal.g_activitys.m_Vip.ReceiveLB();
                }
            }
        }

        public static void SelectPet(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> dict = date as Dictionary<string, object>;
                // petList must be present as a key, but a null value passes an empty list to the
                // pet selection screen.
                List<object> objPetlist = dict["petList"] as List<object>;
                List<PetBaseDto> petDto = new List<PetBaseDto> ();
                if(objPetlist != null)
                {
                    for(int i =0;i<objPetlist.Count;i++)
                    {
                        PetBaseDto petbaseDto = new PetBaseDto(objPetlist[i] as Dictionary<string, object>);
                        petDto.Add(petbaseDto);
                    }
                }

                gameGlobal.g_petSelect.ReceiveMessage(petDto);
            }
        }

        public static void SoldPet(string errorcode, object date)
        {
            if (errorcode == "0")
            {
                Dictionary<string, object> dict = date as Dictionary<string, object>;
                // Ids are converted with `as string`, so an element that is not a string becomes a
                // null entry in petIds rather than throwing.
                List<object> objPetIdlist = dict["petIds"] as List<object>;
                List<string> petIds = new List<string>();
                if (objPetIdlist != null)
                {
                    for (int i = 0; i < objPetIdlist.Count; i++)
                    {
                        string strID = objPetIdlist[i] as string;
                        petIds.Add(strID);
                    }
                }

                // The sell panel receives the sold ids and handles the local removal.
                gameGlobal.g_sellPetPanel.SoldHandle(petIds);
            }
        }
        /// <summary>
        /// Puts the updated pet into petList in place of the old one with the same id, and mirrors
        /// its fields into the given summary while the pet panel is hidden.
        /// </summary>
        static void UpdatePetData(PetDto petDto, PetBaseInfoDto petbaseInfoDto)
        {
            List<PetDto> petDtolist = AppUtility.Singleton<GameDataCenter>.GetInstance().petList;
            // Entries with the same id are removed, and the new pet is appended at the end, so its
            // position in petList moves to the last slot.
            for (int i = 0; i < petDtolist.Count; i++)
            {
                if (petDtolist[i].id == petDto.id)
                {
                    petDtolist.RemoveAt(i);
                }
            }
            AppUtility.Singleton<GameDataCenter>.GetInstance().petList.Add(petDto);
            // Only when the pet panel is hidden are attack, id, imageId, name and betConfigId
            // copied into the summary. In that case petbaseInfoDto must not be null.
            if (!NGUITools.GetActive(gameGlobal.g_petPanel.gameObject))
            {
                petbaseInfoDto.attack = petDto.attack;
                petbaseInfoDto.id = petDto.id;
                petbaseInfoDto.imageId = petDto.imageId;
                petbaseInfoDto.name = petDto.name;
                petbaseInfoDto.petBaseId = petDto.betConfigId;
            }

        }
    
	}
}
