/*
 * Builds the title panel. show fills in the player's name, profession and head icon, then creates
 * one TitleItem per row of the title table, and redraws the worn title if one is set. Init must
 * run first, because show and UpdateUI use the lists and labels it caches. GameDataCenter holds
 * the shared state: TitleData caches the table rows, and g_CurSelectTitle is written by TitleItem
 * clicks and read here. hide destroys the items show created and returns to the achievement panel,
 * so show and hide must alternate.
 */
using UnityEngine;
using GameLogical;
using common;
using System.Collections.Generic;

public class AchieveTitle : MonoBehaviour
{
    private UILabel m_playerName;
    private UILabel m_professName;
    private UILabel m_label;
    private UISprite m_Icon;
    private GameObject m_titlePrefab;
    private List<TitleItem> m_TitleList;
    private UISprite m_tittle;
    private UILabel m_Attack;
    private UILabel m_Dark;
    private UILabel m_Fire;
    private UILabel m_Land;
    private UILabel m_Light;
    private UILabel m_Strike;
    private UILabel m_Water;
    private UILabel m_Wind;
    private List<GameObject> m_titleGoList;
    
    /// <summary>
    /// The bundle is loaded by BundleMgr, and spriteName is used as its pack name, as its load name
    /// and, in the callback, as the sprite name. The bundle therefore has to hold an atlas
    /// containing a sprite with that same name.
    /// </summary>
    private void SetProfession(string spriteName)
    {
        MGResouce.LoadUIData data = new MGResouce.LoadUIData();
        data.packName = spriteName;
        data.LoadUICallBack = LoadChildObj;
        data.name = spriteName;

        MGResouce.BundleMgr.Instance.LoadUI(data);
    }

    /// <summary>
    /// This callback is what sets the panel active; show does not do it itself. It takes the
    /// UIAtlas from the loaded object's root and points the head icon at it.
    /// </summary>
    void LoadChildObj(MGResouce.LoadUIData data)
    {
        this.gameObject.SetActive(true);
        GameObject ob = data.ob as GameObject;
        UIAtlas atlas = ob.transform.GetComponent<UIAtlas>();
        m_Icon.atlas = atlas;
        m_Icon.spriteName = data.packName;
    }

    public void show()
    {
        GameLogical.GameEnitity.PlayerDto player = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
        m_playerName.text = player.name;
        //头像资源ID减去11000为职业ID（见 NewCreatPlayer）
        m_professName.text = UICommon.professionString[player.figureurl - 11000];
        ResourceMoudleData image = AppUtility.Singleton<fileMgr>.GetInstance().GetData(player.figureurl, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        SetProfession(image.headName);

        //称号列表：称号表里的称号，领取了奖励这个称号的成就后可以佩戴
        GameDataCenter center = AppUtility.Singleton<GameDataCenter>.GetInstance();
        // The title list is filled from titleCsvData only on the first show. Later shows reuse it,
        // so its order is the dictionary's order at that time.
        if (center.TitleData.Count == 0)
        {
            foreach (KeyValuePair<int, AppUtility.BassStruct> data in AppUtility.Singleton<fileMgr>.GetInstance().titleCsvData.dataDic)
            {
                center.TitleData.Add(data.Value as TitleMoudleData);
            }
        }
        Transform grid = this.transform.FindChild("TittleList/Grid");
        // Each call adds a new item per title and registers new listeners. Only hide destroys
        // them, so two calls to show without a hide in between leave every title listed twice.
        foreach (TitleMoudleData data in center.TitleData)
        {
            GameObject go = NGUITools.AddChild(grid.gameObject, m_titlePrefab);
            go.name = data.id.ToString();
            TitleItem item = go.GetComponent<TitleItem>();
            // Passing 1 makes the item white and clickable. Passing 0 leaves it grey and ignores
            // its clicks.
            item.Init(go, data, IsTitleGot(data.id) ? 1 : 0);
            // OnTitleClick does not use the clicked object. It reads whatever TitleItem.OnClick
            // stored in g_CurSelectTitle.
            UIEventListener.Get(go).onClick += OnTitleClick;
            m_titleGoList.Add(go);
            m_TitleList.Add(item);
        }
        // Setting repositionNow makes the UIGrid lay out the new children on its next update.
        grid.GetComponent<UIGrid>().repositionNow = true;
        // This restores the highlight, point value and stats of the title chosen earlier, which
        // g_CurSelectTitle keeps across visits.
        if (center.g_CurSelectTitle != null)
        {
            UpdateUI(center.g_CurSelectTitle);
        }
    }

    /// <summary>
    /// 奖励这个称号的成就已领奖
    /// </summary>
    private bool IsTitleGot(int titleId)
    {
        foreach (GameLogical.GameEnitity.PlayerAchieveDto data in AppUtility.Singleton<GameDataCenter>.GetInstance().playerAchieveData)
        {
            AchieveMoudleData moudle = AppUtility.Singleton<fileMgr>.GetInstance().GetData(data.configId, CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
            if (moudle != null && moudle.tittleId == titleId && data.status == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 点称号(TitleItem 记下佩戴的称号)后显示佩戴的称号
    /// </summary>
    private void OnTitleClick(GameObject go)
    {
        // A locked item never sets g_CurSelectTitle, so clicking one simply redraws the last title
        // that was chosen.
        TitleMoudleData data = AppUtility.Singleton<GameDataCenter>.GetInstance().g_CurSelectTitle;
        if (data != null)
        {
            UpdateUI(data);
        }
    }

    /// <summary>
    /// The panel is hidden and the sibling "Achievement" panel shown and refreshed before the items
    /// are destroyed. The lists are then cleared, so that UpdateUI never touches destroyed items.
    /// </summary>
    public void hide()
    {
        this.gameObject.SetActive(false);
        this.transform.parent.Find("Achievement").gameObject.SetActive(true);
        gameGlobal.g_Achieve.m_ctronl.ShowPlayerData();
        foreach (GameObject obj in m_titleGoList)
        {
            Destroy(obj);
        }
        m_titleGoList.Clear();
        m_TitleList.Clear();
    }

    /// <summary>
    /// Every label path must exist, or GetComponent is called on null and throws. A missing
    /// TittleItem prefab is only logged here. Each call adds one more listener to the return
    /// button, so calling Init twice runs hide twice per click.
    /// </summary>
    public void Init()
    {
        m_titleGoList = new List<GameObject>();
        m_TitleList = new List<TitleItem>();
        m_titlePrefab = gameGlobal.g_Achieve.m_objList["TittleItem"] as GameObject;
        if (m_titlePrefab== null)
        {
            AppUtility.Singleton<debug>.GetInstance().Error("TittleItem is null!");
        }
        m_label = this.transform.FindChild("PlayerUser/Num").GetComponent<UILabel>();
        m_playerName = this.transform.FindChild("PlayerUser/name").GetComponent<UILabel>();
        m_professName = this.transform.FindChild("PlayerUser/profession").GetComponent<UILabel>();
        m_Icon = this.transform.FindChild("PlayerUser/playerIcon/icon").GetComponent<UISprite>();
        m_tittle = this.transform.FindChild("PlayerUser/tittle").GetComponent<UISprite>();
        m_Attack = this.transform.FindChild("tittleDescribe/ItemList/AttackItem/num").GetComponent<UILabel>();
        m_Dark = this.transform.FindChild("tittleDescribe/ItemList/DarkItem/num").GetComponent<UILabel>();
        m_Fire = this.transform.FindChild("tittleDescribe/ItemList/FireItem/num").GetComponent<UILabel>();
        m_Land = this.transform.FindChild("tittleDescribe/ItemList/LandItem/num").GetComponent<UILabel>();
        m_Light = this.transform.FindChild("tittleDescribe/ItemList/LightItem/num").GetComponent<UILabel>();
        m_Strike = this.transform.FindChild("tittleDescribe/ItemList/StrikeItem/num").GetComponent<UILabel>();
        m_Water = this.transform.FindChild("tittleDescribe/ItemList/WaterItem/num").GetComponent<UILabel>();
        m_Wind = this.transform.FindChild("tittleDescribe/ItemList/WindItem/num").GetComponent<UILabel>();

        UIEventListener.Get(this.transform.FindChild("TopFrame/ReturnButton").gameObject).onClick += this.Onclick;
    
    }

    public void Onclick(GameObject go)
    {
        // Only an object named exactly "ReturnButton" closes the panel.
        if (go.name.Equals("ReturnButton"))
        {
            hide();
        }
    }

    /// <summary>
    /// Only the item whose id matches is highlighted, and ShowSelect has no effect on locked items.
    /// The point value and the title image, looked up through tdata.image in the resource table,
    /// are then shown before the attribute numbers.
    /// </summary>
    public void UpdateUI(TitleMoudleData tdata)
    {
        foreach (TitleItem it in m_TitleList)
        {
            if (it.GetId() == tdata.id)
            {
                it.ShowSelect(true);
            }
            else
            {
                it.ShowSelect(false);
            }
        }   
        m_label.gameObject.SetActive(true);
        this.transform.FindChild("PlayerUser/Label").gameObject.SetActive(true);
        m_label.text = tdata.point.ToString();

        m_tittle.gameObject.SetActive(true);
        ResourceMoudleData image = AppUtility.Singleton<fileMgr>.GetInstance().GetData(tdata.image, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        m_tittle.spriteName = image.headName;
        ShowDecrise(tdata);
    }

    public void ShowDecrise(TitleMoudleData tdata)
    {
        // tdata.attribute is used as an id in the item table. Each stat shows its value when it is
        // positive and "0" otherwise: fire 12 shows "12", and fire -5 or 0 shows "0". The heavy
        // value goes to the Strike label.
        ItemMoudleData item =  AppUtility.Singleton<fileMgr>.GetInstance().GetData(tdata.attribute, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
        if (item.attack > 0)
        {
            m_Attack.text = item.attack.ToString();
        }
        else
        {
            m_Attack.text = "0";
        }

        if (item.dark> 0)
        {
            m_Dark.text = item.dark.ToString();
        }
        else
        {
            m_Dark.text = "0";
        }

        if (item.fire > 0)
        {
            m_Fire.text = item.fire.ToString();
        }
        else
        {
            m_Fire.text = "0";
        }

        if (item.land > 0)
        {
            m_Land.text = item.land.ToString();
        }
        else
        {
            m_Land.text = "0";
        }

        if (item.light > 0)
        {
            m_Light.text = item.light.ToString();
        }
        else
        {
            m_Light.text = "0";
        }  
        
        if (item.heavy> 0)
        {
            m_Strike.text = item.heavy.ToString();
        }
        else
        {
            m_Strike.text = "0";
        }

        if (item.water> 0)
        {
            m_Water.text = item.water.ToString();
        }
        else
        {
            m_Water.text = "0";
        }

        if (item.wind > 0)
        {
            m_Wind.text = item.wind.ToString();
        }
        else
        {
            m_Wind.text = "0";
        }

    }
}
