/*
 * Holds the dungeon ("carbon") entries and drives the panel that lists them. CarbonMapDto is built
 * from a server dictionary, and CarbonData keeps the entries plus the selected index inside
 * GameDataCenter. LoadObject runs Init, which finds child transforms and wires the click handlers,
 * and then show, which fills the drop-icon area and the per-slot labels; Init must come first
 * because show uses the transforms it finds. Clicking a slot updates both carbonIndex and the
 * shared curSelect and rebuilds the drop icons. Update refreshes the countdown every frame, and
 * the buttons and confirm callbacks send network messages carrying the selected entry's ID.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;
using common;
using GameLogical;
using MGResouce;
/// <summary>
/// curSelect is an index into carbon; CarbonSelect writes it, and ResetCarBon, BuyOpenCount and
/// BuyOpenCountMess read it.
/// </summary>
public class CarbonData{
    public int curSelect;
    public List<CarbonMapDto> carbon=new List<CarbonMapDto>();
}
public class CarbonMapDto:BassStruct{
    public int ID;
    public int mapID;
    public string name;
    public string des;
    public int openCount=1;
    public int allCount=1;
    public int limitLv;
    /// <summary>
    /// Kept as a numeric string: GoodShow and ShowCdTime parse it with long.Parse, and an empty
    /// string skips the countdown arithmetic.
    /// </summary>
    public string endDate;//闭幕时间
    public List<int> dropPets;
    public List<int> dropItems;
    public int buyopenCount;
    public int buyFightCountMoney=5;
    /// <summary>
    /// The drop lists are read first: if a key's value is not a List&lt;object&gt;, "as" yields
    /// null and the list stays empty, and each element is unboxed as int, so any other boxed type
    /// throws InvalidCastException. The whole dictionary then goes to parseData.
    /// </summary>
    public CarbonMapDto(Dictionary<string,object> ob){
        dropPets=new List<int>();
        dropItems=new List<int>();
        List<object> max=ob["dropPets"] as List<object>;
        if(max!=null)
        {
            for(int index=0;index<max.Count;index++)
            {
                int tempInt=(int)max[index];
                dropPets.Add(tempInt);
            }
        }
        max=ob["dropItems"] as List<object>;
        if(max!=null)
        {
            for(int index=0;index<max.Count;index++)
            {
                int tempInt=(int)max[index];
                dropItems.Add(tempInt);
            }
        }
        if(ob!=null) parseData(ob);
    }
}
public class FuBenSelectPanel : UIBass {

    Transform colseBtn;
    Transform enterBtn;
    Transform good;
    Transform carbonGrid;
    UILabel m_UIlCDTime;

    /// <summary>
    /// Init and CarbonsInfo walk slots 0 to 3, so the scene needs children named "0" to "3" and
    /// carbon needs at least four entries, or indexing throws.
    /// </summary>
    private int carbonCount=4;
    /// <summary>
    /// Index of the selected slot, parsed from the clicked child's name in CarbonSelect.
    /// </summary>
    public int carbonIndex=0;
    public FuBenSelectPanel()
        :base()
    {

    }
    void LoadChild(LoadUIData data)
    {
    }
    public override void LoadObject()
    {
        base.LoadObject();
        Init();
        show();
    }
    long receiveTime=0;
    public void Init()
    {
        colseBtn=this.transform.FindChild("scale/title/closeBtn");
        enterBtn=this.transform.FindChild("scale/right/enterBtn");
        good=this.transform.FindChild("scale/right/good");
        carbonGrid=this.transform.FindChild("scale/fubenList/parent");
        m_UIlCDTime = this.transform.FindChild("scale/right/time").GetComponent<UILabel>();
        // Each slot's GameObject name is its index, which CarbonSelect parses back. Its UIButton
        // is disabled, while clicks still arrive through the UIEventListener added here.
        for(int index=0;index<carbonCount;index++)
        {
            UIEventListener.Get(this.transform.FindChild("scale/fubenList/parent/"+index).gameObject).onClick+=CarbonSelect;
            carbonGrid.FindChild(index.ToString()).GetComponent<UIButton>().enabled=false;
        }
        UIEventListener.Get(colseBtn.gameObject).onClick+=BtnClick;
        UIEventListener.Get(enterBtn.gameObject).onClick+=BtnClick;
    }
    public override void show()
    {
        base.show();
        // Snapshot of the login time taken each time the panel is shown.
        receiveTime=GameDataCenter.GetInstance().userLoginData.time;
        GoodShow();
        CarbonsInfo();
        if(gameGlobal.g_AchieveTips!=null)
        {
            gameGlobal.g_AchieveTips.hide();
        }

    }
    public override void hide()
    {
        
        base.hide();
        BundleMgr.Instance.UnloadBundle("FuBenSelectPanel","FuBenSelectPanel");
    }
    void CarbonsInfo()
    {

        // If the player's level reaches limitLv, the slot's time label is hidden; otherwise the
        // background turns gray and the label shows the required level followed by string 156.
        for(int index=0;index<carbonCount;index++)
        {
            UILabel des=carbonGrid.FindChild(index+"/describ").GetComponent<UILabel>();
            UILabel time=carbonGrid.FindChild(index+"/time").GetComponent<UILabel>();
            des.text=GameDataCenter.GetInstance().carbonData.carbon[index].des;
            if (GameDataCenter.GetInstance().playerData.lv>=GameDataCenter.GetInstance().carbonData.carbon[index].limitLv)
            {
                time.gameObject.SetActive(false);
            }
            else
            {
                carbonGrid.FindChild(index+"/Background").GetComponent<UISprite>().color=Color.gray;
                time.text=GameDataCenter.GetInstance().carbonData.carbon[index].limitLv.ToString()+gameGlobal.GetStr(156);
            }             

        }
    }
    void GoodShow()
    {
        // Pet IDs are resolved to PetMoudleData rows from the pet CSV before sorting and display.
        List<int> petdata=GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].dropPets;
        List<PetMoudleData> tempPet=new List<PetMoudleData>();
        for(int index=0;index<petdata.Count;index++)
        {
            PetMoudleData tt=fileMgr.GetInstance().GetData(petdata[index],CsvType.CSV_TYPE_PET) as PetMoudleData;
            tempPet.Add(tt);
        }
        // For each i, any earlier entry with a higher grade is swapped into place, which leaves
        // the list ascending by grade; e.g. grades [3,1,2] become [1,3,2] at i=1 and [1,2,3] at
        // i=2.
        for(int i=0;i<tempPet.Count;i++)
        {
            for(int j=0;j<i;j++)
            {
                if(tempPet[j].grade>tempPet[i].grade)
                {
                    PetMoudleData data=tempPet[j];
                    tempPet[j]=tempPet[i];
                    tempPet[i]=data;
                }
            }
        }

        // Old icons are destroyed first, so reselecting a slot does not stack icons from the
        // previous entry.
        CommonFunction.DestorChildren(good);
        GameObject prebobj=gameGlobal.g_IconData.CommonPetItem;
        for(int index=0;index<tempPet.Count;index++)
        {
            GameObject pp=Instantiate(prebobj) as GameObject;
            pp.transform.parent=good;
            // Three icons per row: x = 143 + 103 × column, with row y = 61 then -43; e.g. index 4
            // lands at x = 246, y = -43.
            if(index<3)
                pp.transform.localPosition=new Vector3(143+103*index,61,0);
            else
                pp.transform.localPosition=new Vector3(143+103*(index-3),-43,0);
            pp.transform.localScale=new Vector3(0.9f,0.9f,0.9f);
            CommonFunction.SetPetAttr(pp.transform,tempPet[index]);
        }
        List<int> itemData=GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].dropItems;
        GameObject itemBaseobj=gameGlobal.g_IconData.CommonObjectItem;
        for(int index=0;index<itemData.Count;index++)
        {
            GameObject pp=Instantiate(itemBaseobj) as GameObject;
            ItemMoudleData tt=(ItemMoudleData)fileMgr.GetInstance().GetData(itemData[index],CsvType.CSV_TYPE_ITEM);
            // Items continue the pet grid positions; with two pets, the first item takes slot 2 (x
            // = 349, y = 61) and the second takes slot 3 (x = 143, y = -43).
            int nextIndex=tempPet.Count+index;
            pp.transform.parent=good;
            if(nextIndex<3)
                pp.transform.localPosition=new Vector3(143+103*nextIndex,61,0);
            else
                pp.transform.localPosition=new Vector3(143+103*(nextIndex-3),-43,0);
            pp.transform.localScale=new Vector3(0.9f,0.9f,0.9f);
            CommonFunction.SetItemAttr(pp.transform,tt);
        }
        string day="";
        string hour="";
        string min="";
        string sec="";
        // The raw endDate is written here; ShowCdTime overwrites the label on the next Update.
        m_UIlCDTime.text=GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].endDate;
        if(GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].endDate!=string.Empty)
            UICommon.TimeToDataFont(long.Parse(GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].endDate),out day,out hour,out min,out sec);
        Debug.Log("time:  "+hour+":"+min+":"+sec);
        UICommon.TimeToDataFont(GameDataCenter.GetInstance().userLoginData.time,out day,out hour,out min,out sec);
        Debug.Log("time2:  "+hour+":"+min+":"+sec);
    }
    void Update()
    {
        ShowCdTime();
    }
    void ShowCdTime()
    {
        string day="";
        string hour="";
        string min="";
        string sec="";
        if(GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].endDate!=string.Empty)
        {
            // Remaining time is endDate minus the login time. The hour part is computed directly
            // as temptime/3600000, which treats the difference as milliseconds and lets hours
            // exceed a day; e.g. 90,000,000 shows 25.
            long temptime=long.Parse(GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].endDate)-GameDataCenter.GetInstance().userLoginData.time;
            if(temptime>0)
            {
                UICommon.TimeToDataFont(temptime,out day,out hour,out min,out sec);
                m_UIlCDTime.text=(temptime/3600000)+":"+min+":"+sec;
            }
            else
            {
                UICommon.TimeToDataFont(temptime,out day,out hour,out min,out sec);
                m_UIlCDTime.text=hour+":"+min+":"+sec;
                m_UIlCDTime.text="00:00:00";
            }
        }
        else
        {
            m_UIlCDTime.text="00:00:00";
            m_UIlCDTime.text=hour+":"+min+":"+sec;
        }

    }
    /// <summary>
    /// The two buttons are told apart by GameObject name. Close returns to the main screen; enter
    /// sends JOIN_FUBEN_INFO with the selected entry's ID.
    /// </summary>
    void BtnClick(GameObject go)
    {
        if(go.name.Equals("closeBtn"))
        {
            gameGlobal.GameMainShow();
        }
        else if(go.name.Equals("enterBtn"))
        {
            Dictionary<string,object> data=new Dictionary<string,object>();
            data.Add("carbonId",GameDataCenter.GetInstance().carbonData.carbon[carbonIndex].ID);
            main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.JOIN_FUBEN_INFO,data);
        }
    }
    void CarbonSelect(GameObject go)
    {
        // Storing the index in shared CarbonData lets the reset and buy methods, which read
        // curSelect, act on the same entry.
        carbonIndex=int.Parse(go.name);
        GameDataCenter.GetInstance().carbonData.curSelect=carbonIndex;
        GoodShow();
    }
    /// <summary>
    /// Shows a confirm dialog with string 168; ResetCarBon runs as its callback.
    /// </summary>
    public void ResetCarBonTips()
    {
        gameGlobal.g_Show.Show(string.Empty,gameGlobal.GetStr(168),ResetCarBon);
    }
    public void BuyOpenCount()
    {
        // The displayed price is 20 × (buyopenCount + 1), placed between strings 149 and 150; e.g.
        // buyopenCount 2 shows 60. BuyOpenCountMess runs on confirm.
        gameGlobal.g_Show.Show(string.Empty,gameGlobal.GetStr(149)+(20*(GameDataCenter.GetInstance().carbonData.carbon[GameDataCenter.GetInstance().carbonData.curSelect].buyopenCount+1)).ToString()+gameGlobal.GetStr(150),BuyOpenCountMess);
    }
    public void ResetCarBon()
    {
        Dictionary<string,object> data=new Dictionary<string,object>();
		// Uses curSelect from GameDataCenter rather than the panel's carbonIndex; CarbonSelect
		// keeps the two equal.
		data.Add("carbonId",GameDataCenter.GetInstance().carbonData.carbon[GameDataCenter.GetInstance().carbonData.curSelect].ID);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.RESET_FUBEN_CARBON,data);
    }
    public void BuyOpenCountMess()
    {
        Dictionary<string,object> data=new Dictionary<string,object>();
		data.Add("carbonId",GameDataCenter.GetInstance().carbonData.carbon[GameDataCenter.GetInstance().carbonData.curSelect].ID);
        main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.CARBON_BUY_OPEN_COUNT,data);
    }
}
