/*
 * Builds and runs a paged collection screen for pets and skills. At construction it creates 18
 * grid slots and loads every pet row and a filtered set of skill rows from the CSV manager. It
 * sorts each list by grade so that each grade forms one contiguous run. GetLight then fills
 * per-entry lit flags in that same sorted order and shows the first pet page. showItems turns the
 * current tab (m_currentPage), filter (m_screen) and page (m_pageNum) into a count and a start
 * offset, and sends each of the page's 18 absolute indices through SetItem to SetItemStar; taps on
 * a slot end in ShowDetail, which reverses that index arithmetic to pick the id for the tip panel.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameEnitity = GameLogical.GameEnitity;
using System;

public class HandBook : UIParent {
  /// <summary>
  /// Inst creates exactly this many slots, named 0 to 17. OnListClick treats them as 6 columns by 3
  /// rows, and every page offset is a multiple of this value.
  /// </summary>
  private int m_MaxCountPerPage = 18; //每一页最多显示的个数
  private GameObject m_petBtn; //宠物图鉴
  private GameObject m_skillBtn; //技能图鉴
  private GameObject m_backBtn; //返回

  private GameObject m_OrgBtn; //橙色
  private GameObject m_PurBtn; //紫色
  private GameObject m_BluBtn; //蓝色
  private GameObject m_GreBtn; //绿色
  private GameObject m_WriBtn; //白色

  private GameObject m_showPage; //管理一页数据
  private GameObject m_itemPrefab; //格子预制体
  private GameObject m_itemParent; //格子容器
  /// <summary>
  /// Holds only the most recently created slot while Inst runs.
  /// </summary>
  private GameObject m_temp;

  /// <summary>
  /// Counts every pet row read in Inst, including any row whose grade falls outside 1 to 5 and so
  /// lands in none of the per-grade counters.
  /// </summary>
  private int m_petCount; //宠物列表数量
  /// <summary>
  /// Counts the skills that pass the filter in Inst; strength-0 skills are counted here but in none
  /// of the per-strength counters.
  /// </summary>
  private int m_petSkillCount; //宠物技能列表数量
  private int m_skillCount; //技能列表数量
  private int m_pageNum = 0; //当前页码
  /// <summary>
  /// Incremented by GetLight and never reset, so repeated calls add up.
  /// </summary>
  public int m_petLightcCount = 0; //已点亮宠物数量
  public int m_petSkillLightCount; //已点亮技能数量
  private float dragDistance_x = 0; // 拖拽距离
  /// <summary>
  /// Parallel to the sorted petMoudleDatas: entry k says whether the pet at petMoudleDatas[k] is
  /// lit. SetItemStar indexes it, so GetLight must fill it before a pet page is drawn.
  /// </summary>
  public List<bool> m_petlight = new List<bool>(); //当前宠物是否点亮
  public List<bool> m_petSkilllight = new List<bool>(); //当前技能是否点亮
  /// <summary>
  /// Allows a forward swipe to advance the page. It is set from the filtered count and cleared
  /// again by SetItemStar when any slot on the current page lies past the end of the run.
  /// </summary>
  private bool m_CanDrage = false;

  /// <summary>
  /// Per-grade pet counts, matching the switch in Inst: Org is grade 5, Pur 4, Blu 3, Gre 2 and Wri
  /// 1. Combined with the ascending sort, they locate each grade's run.
  /// </summary>
  private int petOrgDatasCount;
  private int petPurDatasCount;
  private int petBluDatasCount;
  private int petGreDatasCount;
  private int petWriDatasCount;

  /// <summary>
  /// Per-strength skill counts: S is strength 4, A 3, B 2 and C 1.
  /// </summary>
  private int skillSDatasCount;
  private int skillADatasCount;
  private int skillBDatasCount;
  private int skillCDatasCount;

  public common.DictionaryData dicMoudleDatas = null;
  /// <summary>
  /// Pet ids sorted by ascending grade in Inst; petMoudleQualityDatas holds each id's grade at the
  /// same index.
  /// </summary>
  public List<int> petMoudleDatas = new List<int>();
  public List<int> skillMoudleDatas = new List<int>();
  public List<int> petMoudleQualityDatas = new List<int>();
  public List<int> skillMoudleQualityDatas = new List<int>();

  private bool m_currentPage = true; //true为宠物图鉴,false为技能图鉴
  /// <summary>
  /// showItems maps pet filters 1 to 5 to grades 5 down to 1, and skill filters 1 to 4 to S, A, B,
  /// C.
  /// </summary>
  private int m_screen = 0; //0-6筛选按钮

  /// <summary>
  /// Finds the tab buttons one level above parent and the filter buttons Right/0 to Right/4 under
  /// it, wires every click, drag and press handler, then calls Inst. The lit flags stay empty until
  /// GetLight runs.
  /// </summary>
  public HandBook(Transform parent):base(parent.gameObject) {
    m_showPage       = parent.FindChild("Show").gameObject;
    m_petBtn         = parent.parent.FindChild("Pet").gameObject;
    m_skillBtn       = parent.parent.FindChild("Skill").gameObject;
    m_OrgBtn         = parent.FindChild("Right/0").gameObject;
    m_PurBtn         = parent.FindChild("Right/1").gameObject;
    m_BluBtn         = parent.FindChild("Right/2").gameObject;
    m_GreBtn         = parent.FindChild("Right/3").gameObject;
    m_WriBtn         = parent.FindChild("Right/4").gameObject;
    m_itemParent     = parent.FindChild("Items").gameObject;
    m_itemPrefab     = gameGlobal.g_HandbookUI.m_objList["HandBookItem"] as GameObject;

    UIEventListener.Get(m_petBtn).onClick        += PetOnclick;
    UIEventListener.Get(m_skillBtn).onClick      += SkillOnclick;
    UIEventListener.Get(m_OrgBtn).onClick        += this.ScreenOnclick;
    UIEventListener.Get(m_PurBtn).onClick        += this.ScreenOnclick;
    UIEventListener.Get(m_BluBtn).onClick        += this.ScreenOnclick;
    UIEventListener.Get(m_GreBtn).onClick        += this.ScreenOnclick;
    UIEventListener.Get(m_WriBtn).onClick        += this.ScreenOnclick;
    UIEventListener.Get(m_showPage.transform.FindChild("Closed").gameObject).onClick      += this.CloseOnclick;
    // The drag box carries three handlers: drag amounts accumulate in OnDrag, release pages the
    // list in OnPress, and a tap is turned into a slot by hit position in OnListClick.
    UIEventListener.Get(parent.FindChild("OnDrageBox").gameObject).onDrag += this.OnDrag; //滑动图鉴列表
    UIEventListener.Get(parent.FindChild("OnDrageBox").gameObject).onPress += this.OnPress; //滑动图鉴列表
    UIEventListener.Get(parent.FindChild("OnDrageBox").gameObject).onClick += this.OnListClick; //图鉴列表点击

    // Counts the whole skill table, before the filter that Inst applies.
    m_skillCount = AppUtility.Singleton<common.fileMgr>.GetInstance().skillCsvData.dataDic.Count;

    Inst();
  }

  ///<remarks>
  ///实例化18个item
  ///</remarks>
  public void Inst() {
    // Each slot is named by its index, so SetItemStar can find it by that name and ShowDetail can
    // parse the name back into a slot number.
    for (int i = 0; i < m_MaxCountPerPage; i++) {
      m_temp = NGUITools.AddChild(m_itemParent, m_itemPrefab);
      m_temp.name = "" + i;
      UIEventListener.Get(m_temp).onClick += this.ShowDetail;
    }

    #region Pet
    // Collects every pet row into two parallel lists of id and grade, and tallies each grade from
    // 1 to 5.
    foreach (KeyValuePair<int, AppUtility.BassStruct> data in AppUtility.Singleton<common.fileMgr>.GetInstance().petCsvData.dataDic) {
      PetMoudleData petMoudleData = data.Value as PetMoudleData;
      m_petCount++;
      petMoudleDatas.Add(petMoudleData.ID);
      petMoudleQualityDatas.Add(petMoudleData.grade);

      switch (petMoudleData.grade) {
        case 1:
          petWriDatasCount++;
          break;
        case 2:
          petGreDatasCount++;
          break;
        case 3:
          petBluDatasCount++;
          break;
        case 4:
          petPurDatasCount++;
          break;
        case 5:
          petOrgDatasCount++;
          break;
      }
    }

    // Bubble sort by ascending grade that swaps id and grade together so the two lists stay
    // parallel. The strict > keeps equal grades in read order. With 3, 4, 5, 2 and 1 pets of
    // grades 1 to 5, grade 3 ends up at indices 7 to 11 and grade 5 at index 14.
    for (int i = 0; i < m_petCount; i++) {
      for (int j = m_petCount - 1; j > i; j--) {
        if (petMoudleQualityDatas[j - 1] > petMoudleQualityDatas[j]) {
          int petMoudleDatasTemp = petMoudleDatas[j - 1];
          int petMoudleQualityDatasTemp = petMoudleQualityDatas[j - 1];

          petMoudleDatas[j - 1] = petMoudleDatas[j];
          petMoudleQualityDatas[j - 1] = petMoudleQualityDatas[j];

          petMoudleDatas[j] = petMoudleDatasTemp;
          petMoudleQualityDatas[j] = petMoudleQualityDatasTemp;
        }
      }
    }
    #endregion

    #region Skill
    foreach (KeyValuePair<int, AppUtility.BassStruct> data in AppUtility.Singleton<common.fileMgr>.GetInstance().skillCsvData.dataDic) {
      SkillMoudleData skillMoudleData = data.Value as SkillMoudleData;
      // A skill enters the collection only when its strength is 0 to 4, its level is 5, its id is
      // above 3 and its id is none of the four listed values.
      if (skillMoudleData.strength >= 0 && skillMoudleData.strength <= 4 && skillMoudleData.level == 5 && skillMoudleData.id > 3 && skillMoudleData.id != 111111 && skillMoudleData.id != 222222 && skillMoudleData.id != 333333 && skillMoudleData.id != 444444) {
        m_petSkillCount++;
        skillMoudleDatas.Add(skillMoudleData.id);
        skillMoudleQualityDatas.Add(skillMoudleData.strength);

        switch (skillMoudleData.strength) {
          case 1:
            skillCDatasCount++;
            break;
          case 2:
            skillBDatasCount++;
            break;
          case 3:
            skillADatasCount++;
            break;
          case 4:
            skillSDatasCount++;
            break;
        }
      }
    }

    // The same stable bubble sort, by ascending strength, which leaves the S skills as the last
    // run.
    for (int i = 0; i < m_petSkillCount; i++) {
      for (int j = m_petSkillCount - 1; j > i; j--) {
        if (skillMoudleQualityDatas[j - 1] > skillMoudleQualityDatas[j]) {
          int skillMoudleDatasTemp = skillMoudleDatas[j - 1];
          int skillMoudleQualityDatasTemp = skillMoudleQualityDatas[j - 1];

          skillMoudleDatas[j - 1] = skillMoudleDatas[j];
          skillMoudleQualityDatas[j - 1] = skillMoudleQualityDatas[j];

          skillMoudleDatas[j] = skillMoudleDatasTemp;
          skillMoudleQualityDatas[j] = skillMoudleQualityDatasTemp;
        }
      }
    }

    UnityEngine.Debug.Log("" + m_petSkillCount);
    #endregion

    // Button 0 gets the selected sprite. Buttons 1 to 4 get the unselected sprite and show grade 6
    // - i with string 1001, so button 1 reads 5 and button 4 reads 2, which matches showItems
    // where filter 1 is grade 5.
    for (int i = 0; i < 5; i++) {
      if (i >= 1) {
        m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";

        UILabel label = m_OrgBtn.transform.parent.GetChild(i).FindChild("Label").GetComponent<UILabel>();
        int quality = 6 - i;
        label.text = quality.ToString() + " " + gameGlobal.GetStr(1001);
      }
      else {
        m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_025";
      }
    }

    // The pet tab starts active, so button 4 is hidden here; SkillOnclick shows it again and moves
    // the button row to x 120.
    m_WriBtn.SetActive(false);
    m_WriBtn.transform.parent.localPosition = new Vector3(165, 24.3f, 0);

    m_petBtn.transform.FindChild("OnClick").gameObject.SetActive(true);
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 3;
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";

    m_skillBtn.transform.FindChild("OnClick").gameObject.SetActive(false);
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
  }

  ///<remarks>
  ///对图鉴数据进行筛选
  ///</remarks>
  ///<param name="type">bool型，用来判断当前是宠物图鉴还是宠物技能图鉴</param>
  ///<param name="screen">int类型，用来判断当前一星二星等宠物，S，A..等技能</param>
  ///
  public void showItems(bool type, int screen) {
    int count = 0;
    int begin = 0;

    // begin is the position where the chosen grade's run starts in the sorted list. The two
    // highest grades are measured back from the end and the lower ones forward from the start.
    // With the example counts 3, 4, 5, 2, 1 (total 15), the starts are orange 14, purple 12, blue
    // 7, green 3 and white 0. Both ways agree when every grade is between 1 and 5.
    if (type) {
      switch (screen) {
        case 0: //全部
          count = m_petCount;
          begin = 0;
          break;
        case 1: //橙色
          count = petOrgDatasCount;
          begin = m_petCount - petOrgDatasCount;
          break;
        case 2: //紫色
          count = petPurDatasCount;
          begin = m_petCount - petOrgDatasCount - petPurDatasCount;
          break;
        case 3: //蓝色
          count = petBluDatasCount;
          begin = petWriDatasCount + petGreDatasCount;
          break;
        case 4: //绿色
          count = petGreDatasCount;
          begin = petWriDatasCount;
          break;
        case 5: //白色
          count = petWriDatasCount;
          begin = 0;
          break;
        default:
          UnityEngine.Debug.Log("Default");
          break;
      }
    }
    else {
      // As on the pet tab, the S and A runs are measured back from the end of the skill list and B
      // and C forward from its start.
      switch (screen) {
        case 0: //全部
          count = m_petSkillCount;
          begin = 0;
          break;
        case 1: //橙色
          count = skillSDatasCount;
          begin = m_petSkillCount - skillSDatasCount;
          break;
        case 2: //紫色
          count = skillADatasCount;
          begin = m_petSkillCount - skillSDatasCount - skillADatasCount;
          break;
        case 3: //蓝色
          count = skillBDatasCount;
          begin = skillCDatasCount;
          break;
        case 4: //绿色
          count = skillCDatasCount;
          begin = 0;
          break;
      }
    }

    // Paging is allowed only when the filter holds more than one page of entries.
    if (count > m_MaxCountPerPage) {
      m_CanDrage = true;
    }
    else {
      m_CanDrage = false;
    }

    // j is an absolute index within the filtered run; page 1 covers 18 to 35. SetItem compares j
    // with count, and SetItemStar subtracts the page offset to reach slot 0 to 17.
    for (int j = m_pageNum * m_MaxCountPerPage; j < m_MaxCountPerPage * (m_pageNum + 1); j++) {
      SetItem(j, type, count, begin);
    }
  }

  ///<remarks>
  ///图鉴列表单格
  ///</remarks>
  ///<param name="i">int类型，表示第几个item</param>
  ///<param name="type">bool型，用来判断当前是宠物图鉴还是宠物技能图鉴</param>
  ///<param name="count">int类型，用筛选的品质的数量</param>
  ///<param name="begin">int类型，用来筛选获取指定的数值</param>
  public void SetItem(int i, bool type, int count, int begin) {
    // Pets show as many stars as their grade, read fresh from the pet table, and an unknown grade
    // hides all stars. Skills never show stars. Any index at or beyond count gets an empty slot
    // with no icon.
    if (type) {
      if (i < count) {
        PetMoudleData petData = (PetMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(petMoudleDatas[i + begin], common.CsvType.CSV_TYPE_PET);

        switch (petData.grade) {
          case 1:
            SetItemStar(i, true, false, false, false, false, true, type, count, begin);
            break;
          case 2:
            SetItemStar(i, true, true, false, false, false, true, type, count, begin);
            break;
          case 3:
            SetItemStar(i, true, true, true, false, false, true, type, count, begin);
            break;
          case 4:
            SetItemStar(i, true, true, true, true, false, true, type, count, begin);
            break;
          case 5:
            SetItemStar(i, true, true, true, true, true, true, type, count, begin);
            break;
          default:
            SetItemStar(i, false, false, false, false, false, false, type, count, begin);
            break;
        }
      }
      else {
        SetItemStar(i, false, false, false, false, false, false, type, count, begin);
      }
    }
    else {
      if (i < count) {
        SetItemStar(i, false, false, false, false, false, true, type, count, begin);
      }
      else {
        SetItemStar(i, false, false, false, false, false, false, type, count, begin);
      }
    }
  }

  ///<remarks>
  ///设置单个item的显示状态
  ///</remarks>
  ///<param name="i">int类型，表示第几个item</param>
  ///<param name="star1">bool型，显示一星</param>
  ///<param name="star2">bool型，显示二星</param>
  ///<param name="star3">bool型，显示三星</param>
  ///<param name="star4">bool型，显示四星</param>
  ///<param name="star5">bool型，显示五星</param>
  ///<param name="bg">bool型，是否显示图标</param>
  ///<param name="type">bool型，用来判断当前是宠物图鉴还是宠物技能图鉴</param>
  ///<param name="count">int类型，用筛选的品质的数量</param>
  ///<param name="begin">int类型，用来筛选获取指定的数值</param>
  public void SetItemStar(int i, bool star1, bool star2, bool star3, bool star4, bool star5, bool bg, bool type, int count, int begin) {
    // The slot is the absolute index minus the page offset; for example, index 20 on page 1 is
    // slot 2.
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject/1star").gameObject.SetActive(star1);
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject/2star").gameObject.SetActive(star2);
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject/3star").gameObject.SetActive(star3);
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject/4star").gameObject.SetActive(star4);
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject/5star").gameObject.SetActive(star5);

    // Moves the star row 10 units right for each missing star, from x 0 with five stars to x 40
    // with one. With no stars the row keeps its previous position.
    if (star5) {
      m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject").localPosition = new Vector3(0, -76, -1);
    }
    else if (star4) {
      m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject").localPosition = new Vector3(10, -76, -1);
    }
    else if (star3) {
      m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject").localPosition = new Vector3(20, -76, -1);
    }
    else if (star2) {
      m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject").localPosition = new Vector3(30, -76, -1);
    }
    else if (star1) {
      m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/GameObject").localPosition = new Vector3(40, -76, -1);
    }

    UIAtlas al;
    string spriteStr;

    // Lit entries draw their icon at full colour and unlit ones at 30% grey, and both stay
    // clickable. The lit flags are read at the sorted position i + begin, the same index used for
    // the id.
    if (i < count && type) {
      if (m_petlight[i + begin]) {
        gameGlobal.g_IconData.GetData(IconType.Pet, petMoudleDatas[i + begin], out al, out spriteStr);

        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().atlas = al;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().spriteName = spriteStr;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().color = new Color(1, 1, 1);

        m_itemParent.transform.FindChild("" + (i - m_pageNum * m_MaxCountPerPage)).gameObject.GetComponent<BoxCollider>().enabled = true;
      }
      else {
        gameGlobal.g_IconData.GetData(IconType.Pet, petMoudleDatas[i + begin], out al, out spriteStr);

        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().atlas = al;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().spriteName = spriteStr;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);

        m_itemParent.transform.FindChild("" + (i - m_pageNum * m_MaxCountPerPage)).gameObject.GetComponent<BoxCollider>().enabled = true;
      }
    }
    else if (i < count && !type) {
      if (m_petSkilllight[i + begin]) {
        gameGlobal.g_IconData.GetData(IconType.Skill, skillMoudleDatas[i + begin], out al, out spriteStr);

        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().atlas = al;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().spriteName = spriteStr;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().color = new Color(1, 1, 1);

        m_itemParent.transform.FindChild("" + (i - m_pageNum * m_MaxCountPerPage)).gameObject.GetComponent<BoxCollider>().enabled = true;
      }
      else {
        gameGlobal.g_IconData.GetData(IconType.Skill, skillMoudleDatas[i + begin], out al, out spriteStr);

        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().atlas = al;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().spriteName = spriteStr;
        m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").GetComponent<UISprite>().color = new Color(0.3f, 0.3f, 0.3f);

        m_itemParent.transform.FindChild("" + (i - m_pageNum * m_MaxCountPerPage)).gameObject.GetComponent<BoxCollider>().enabled = true;
      }
    }
    else {
      // A slot past the end cannot be tapped, and it also blocks further forward paging, since
      // this page already reaches the end of the run.
      m_itemParent.transform.FindChild("" + (i - m_pageNum * m_MaxCountPerPage)).gameObject.GetComponent<BoxCollider>().enabled = false;
      m_CanDrage = false;
    }

    // bg turns the slot's icon on or off; it is false only for empty slots and pets with an
    // unknown grade.
    m_itemParent.transform.FindChild(i - m_pageNum * m_MaxCountPerPage + "/Sprite").gameObject.SetActive(bg);
  }

  ///<remarks>
  ///宠物图鉴按钮
  ///</remarks>
  public void PetOnclick(GameObject go) {
    // Switches to the pet tab on page 0 with filter 0, redraws, and then restyles the filter and
    // tab buttons.
    gameGlobal.ClickEffect(go);
    //播放标签音效
    AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.TagSound);

    m_pageNum = 0;
    m_currentPage = true;
    m_screen = 0;
    showItems(m_currentPage, m_screen);

    m_OrgBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_025";

    m_WriBtn.gameObject.SetActive(false);

    // Only buttons 1 to 3 are relabelled, to 5, 4 and 3, because button 4 stays hidden on this
    // tab.
    for (int i = 1; i <= 3; i++) {
      m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";

      m_OrgBtn.transform.parent.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = (6 - i).ToString() + " " + gameGlobal.GetStr(1001);

    }

    m_WriBtn.SetActive(false);
    m_WriBtn.transform.parent.localPosition = new Vector3(165, 24.3f, 0);

    m_petBtn.transform.FindChild("OnClick").gameObject.SetActive(true);
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 3;
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";

    m_skillBtn.transform.FindChild("OnClick").gameObject.SetActive(false);
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";

    // Recomputed from the full pet count after showItems, so this value replaces whatever
    // showItems and SetItemStar left in m_CanDrage.
    if (m_petCount > m_MaxCountPerPage) {
      m_CanDrage = true;
    }
    else {
      m_CanDrage = false;
    }

    show();
  }

  ///<remarks>
  ///宠物技能图鉴按钮
  ///</remarks>
  public void SkillOnclick(GameObject go) {
    //播放标签音效
    AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.TagSound);
    gameGlobal.ClickEffect(go);

    // Mirrors PetOnclick for the skill tab, with filter buttons 1 to 4 all visible.
    m_pageNum = 0;
    m_currentPage = false;
    m_screen = 0;
    showItems(m_currentPage, m_screen);

    m_OrgBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_025";
    m_WriBtn.gameObject.SetActive(true);

    for (int i = 1; i <= 4; i++) {
      m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
      // Casting i - 1 to Strength labels buttons 1 to 4 as S, A, B, C, matching the skill filters
      // in showItems.
      m_OrgBtn.transform.parent.GetChild(i).FindChild("Label").GetComponent<UILabel>().text = ((Strength)(i - 1)).ToString() + " " + gameGlobal.GetStr(321);
    }

    m_WriBtn.transform.parent.localPosition = new Vector3(120, 24.3f, 0);
    m_WriBtn.SetActive(true);

    m_petBtn.transform.FindChild("OnClick").gameObject.SetActive(false);
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";

    m_skillBtn.transform.FindChild("OnClick").gameObject.SetActive(true);
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 3;
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";

    if (m_petSkillCount > m_MaxCountPerPage) {
      m_CanDrage = true;
    }
    else {
      m_CanDrage = false;
    }

    show();
  }

  /// <summary>
  /// Applies only the pet-tab highlight; unlike PetOnclick, it leaves the list, page and filter
  /// unchanged.
  /// </summary>
  public void ShowPet() {
    m_petBtn.transform.FindChild("OnClick").gameObject.SetActive(true);
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 3;
    m_petBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_002";

    m_skillBtn.transform.FindChild("OnClick").gameObject.SetActive(false);
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().depth = 1;
    m_skillBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_001";
  }

  /// <summary>
  /// Adds the vertical part of each drag delta while the press lasts; OnPress reads the total on
  /// release and resets it.
  /// </summary>
  private void OnDrag(GameObject go, Vector2 delta) {
    dragDistance_x += delta.y;
  }

  ///<remarks>
  ///检测是否拖动列表
  ///</remarks>
  private void OnPress(GameObject go, bool isPress) {
    // On release, a total above 1 pages forward when m_CanDrage allows, and a total below -1 pages
    // back unless already on page 0. Totals from -1 to 1 move nothing. For example, drags of 0.6
    // and 0.7 sum to 1.3 and page forward. Every non-zero total is reset here.
    if (!isPress && dragDistance_x != 0) {
      if (dragDistance_x > 1) {
        if (m_CanDrage) {
          m_pageNum++;
          showItems(m_currentPage, m_screen);
        }
      }
      else if (dragDistance_x < -1 && m_pageNum > 0) {
        m_pageNum--;
        showItems(m_currentPage, m_screen);
      }

      dragDistance_x = 0;
    }
  }

  ///<remarks>
  ///点击列表格子，检测查看详细
  ///</remarks>
  /// 
  private void OnListClick(GameObject go) {
    // Turns a tap on the drag box into a slot. It raycasts from the mouse position through the
    // main camera and splits the hit point into cells 16.1 wide and 16 high, six per row, starting
    // at x 16.5 and y 57.
    Vector3 sumA = Vector3.zero;
    Vector3 hitPoint = Vector3.zero;

    RaycastHit hit;
    hit = new RaycastHit();

    Camera mainCamera = Camera.mainCamera;
    Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
    Physics.Raycast(ray, out hit);

    hitPoint = hit.point;
    UnityEngine.Debug.Log("" + hitPoint);

    // For a hit at (40, 30): col = floor(23.5 / 16.1) = 1 and row = floor(27 / 16) = 1, giving
    // slot 1 + 6 = 7. Results outside 0 to child count - 1 are ignored.
    int col = Mathf.FloorToInt((hitPoint.x - 16.5f) / 16.1f);
    int row = Mathf.FloorToInt((57 - hitPoint.y) / 16f);

    if (col + 6 * row >= 0 && col + 6 * row < m_itemParent.transform.GetChildCount()) {
      ShowDetail(m_itemParent.transform.GetChild(col + 6 * row).gameObject);
    }

    UnityEngine.Debug.Log("" + hitPoint);
  }

  /// <summary>
  /// The filter buttons are named 0 to 4, so the name parses straight into m_screen, and the page
  /// resets so the new run starts at its first entry. The loop then marks only the tapped button as
  /// selected.
  /// </summary>
  public void ScreenOnclick(GameObject go) {
    gameGlobal.ClickEffect(go);

    //播放按钮点击音效
    AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);

    m_screen = int.Parse(go.name);
    m_pageNum = 0;
    showItems(m_currentPage, m_screen);

    for (int i = 0; i < 5; i++) {
      if (m_OrgBtn.transform.parent.GetChild(i).name == go.name) {
        m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_anniu_025";
      }
      else {
        m_OrgBtn.transform.parent.GetChild(i).FindChild("Background").GetComponent<UISprite>().spriteName = "UI_biaoqian_004";
      }
    }
  }

  /// <summary>
  /// Hides only the Show panel; list, page and filter state stay as they are.
  /// </summary>
  public void CloseOnclick(GameObject go) {
    m_showPage.SetActive(false);
  }

  /// <summary>
  /// Maps a tapped slot back to an index in the sorted id list and opens the pet or skill tip for
  /// that id. The index is slot + page × 18 + start of the filtered run. With 3 white and 4 green
  /// pets, the blue filter on page 0 turns slot 2 into index 9.
  /// </summary>
  public void ShowDetail(GameObject go) {
    int num = 0;

    if (m_currentPage) {
      switch (m_screen) {
        case 0:
          // On the pet tab only the slot number is compared with the run length; the
          // petMoudleDatas.Count check below bounds the final index.
          if (int.Parse(go.name) > m_petCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + m_pageNum * m_MaxCountPerPage;
          }
          break;
        case 1:
          if (int.Parse(go.name) > petOrgDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (m_petCount - petOrgDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
        case 2:
          if (int.Parse(go.name) > petPurDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (m_petCount - petOrgDatasCount - petPurDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
        case 3:
          if (int.Parse(go.name) > petBluDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (petGreDatasCount + petWriDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
        case 4:
          if (int.Parse(go.name) > petGreDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (petWriDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
        case 5:
          if (int.Parse(go.name) > petWriDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + m_pageNum * m_MaxCountPerPage;
          }
          break;
      }

      // The index must lie inside the id list before the tip panel is asked for that id.
      if (petMoudleDatas.Count > num) {
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_PANEL, petMoudleDatas[num], null);
      }
    }
    else {
      switch (m_screen) {
        case 0:
          // On the skill tab the page offset is included in the check, so a slot past the end of
          // its run returns before any tip is shown.
          if (int.Parse(go.name) + m_pageNum * m_MaxCountPerPage > m_petSkillCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + m_pageNum * m_MaxCountPerPage;
          }
          break;
         case 1:
          if (int.Parse(go.name) + m_pageNum * m_MaxCountPerPage > skillSDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (m_petSkillCount - skillSDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
         case 2:
          if (int.Parse(go.name) + m_pageNum * m_MaxCountPerPage > skillADatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (skillBDatasCount + skillCDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
         case 3:
          if (int.Parse(go.name) + m_pageNum * m_MaxCountPerPage > skillBDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + (skillCDatasCount) + m_pageNum * m_MaxCountPerPage;
          }
          break;
         case 4:
          if (int.Parse(go.name) + m_pageNum * m_MaxCountPerPage > skillCDatasCount - 1) {
            return;
          }
          else {
            num = int.Parse(go.name) + m_pageNum * m_MaxCountPerPage;
          }
          break;
      }

      if (skillMoudleDatas.Count > num) {
        gameGlobal.g_tipPanelUI.SetData(TipsType.TIPS_TYPE_PET_SKILL_PANEL, skillMoudleDatas[num], null);
      }
    }
  }

  /// <summary>
  /// Temporary value for the swaps in GetLight's sort; afterwards it holds the last entry swapped.
  /// </summary>
  public GameEnitity.LightDto lightDto;

  /// <summary>
  /// Sorts the lit entries, counts them, and builds m_petlight and m_petSkilllight so each flag
  /// sits at the same index as its id in the sorted id lists. It then shows page 0 of all pets. The
  /// flag lists and counters are appended to, so they line up with the id lists only when they
  /// start empty.
  /// </summary>
  public void GetLight(List<GameEnitity.LightDto> light)
  {
    //nLightType类型不一样，所以根据configid排序
    for (int i = 0; i < light.Count; i++) {
      // Stable bubble sort by ascending configId, swapping through lightDto.
      for (int j = light.Count - 1; j > i; j--) {
        if (light[j].configId < light[j - 1].configId) {
          lightDto = light[j - 1];
          light[j - 1] = light[j];
          light[j] = lightDto;
        }
      }
    }

    //得到点亮的宠物数目
    for (int i = 0; i < light.Count; i++) {
      // Type 1 entries count as lit pets only when the pet's quality field is 3 or more; every
      // other entry adds to the skill count.
      if (light[i].type == 1) {
        PetMoudleData petMoudleData = (PetMoudleData)AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(light[i].configId, common.CsvType.CSV_TYPE_PET);
        if (petMoudleData.quality >= 3) {
          m_petLightcCount++;
        }
      }
      else {
        m_petSkillLightCount++;
      }
    }

    int z = 0, n = 0;
    #region petMoudleDatas
    // For each pet i, n walks the light list, and i-- holds the same pet while n advances. A match
    // appends true and restarts n at 0; reaching the end appends false. So one flag is appended
    // per pet, in sorted order, at a cost of up to pets × lights steps.
    for (int i = 0; i < m_petCount; i++) {
      if (n < light.Count) { //判断指针是否越界
        if (light[n].type != 1) {
          n++;
          i--;
        }
        else if (petMoudleDatas[i] == light[n].configId) {
          m_petlight.Add(true);
          n = 0;
        }
        else {
          n++;
          i--;
        }
      }
      else {
        m_petlight.Add(false);
        n = 0;
      }
    }
    #endregion

    #region petSkillMoudleDatas
    // The same scan for skills, over type 2 entries, using z.
    for (int i = 0; i < m_petSkillCount; i++) {
      if (i == 30) {
        UnityEngine.Debug.Log("63");
      }
      if (z < light.Count) { //判断指针是否越界
        if (light[z].type != 2) {
          z++;
          i--;
        }
        else {
          // Before comparing, the entry's configId is rewritten in place with its last digit
          // replaced by 1; for example, 12345 becomes 12341. The caller's list objects are
          // changed, and a repeat rewrite leaves the value the same.
          string configId = light[z].configId.ToString();
          configId = configId.Remove(configId.Length - 1, 1);
          configId = configId + "1";//加1的原因是由于图鉴skillMoudleDatas里skill-table的属性是战斗技能表不是其他人的技能列表
          light[z].configId = int.Parse(configId);

          if (skillMoudleDatas[i] == light[z].configId) {
            m_petSkilllight.Add(true);
            z = 0;
          }
          else {
            z++;
            i--;
          }
        }
      }
      else {
        m_petSkilllight.Add(false);
        z = 0;
      }
    }
    #endregion

    // Leaves the screen on the pet tab with filter 0 and page 0, and draws it now that the flags
    // exist.
    m_currentPage = true;
    m_screen = 0;
    m_pageNum = m_petCount / m_MaxCountPerPage;
    m_pageNum = 0;
    showItems(m_currentPage, m_screen);
  }

  /// <summary>
  /// Ordinals 0 to 3 supply the labels S, A, B, C for filter buttons 1 to 4 in SkillOnclick.
  /// </summary>
  private enum Strength {
    S,
    A,
    B,
    C,
  }
}
