/*
 * Builds the activity notice list panel. LoadObject hides the panel and asks BundleMgr for the
 * "Act" item prefab, and the load callback stores it and runs Init, which fills the list from
 * GameDataCenter.activityList. SetData rebuilds one row per NoticeDto and wires each row's button
 * to DetailClick. DetailClick finds the entry again by using the row's name as an index and fills
 * the shared detail popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MGResouce;
using GameLogical;
using GameLogical.GameEnitity;
using AppUtility;
using MuscClip;
using GameLogical.MessageHanel;
using common;

public class ActivityUI : UIBass
{
    /// <summary>
    /// Container whose children are the activity rows; SetData empties and refills it.
    /// </summary>
    Transform m_ListParent;
    public override void LoadObject()
    {
        // The panel stays hidden until SetData finishes and reactivates it.
        gameObject.SetActive(false);
        base.LoadObject();

        if (m_objList == null)
        {
            m_objList = new Dictionary<string, UnityEngine.Object>();
        }
        LoadUIData LoadActiv = new LoadUIData();
        LoadActiv.packName = "Acitivity";
        LoadActiv.LoadUICallBack = LoadChildObj;
        LoadActiv.name = "Act";
        BundleMgr.Instance.LoadUI(LoadActiv);
    }
    public void LoadChildObj(object ob)
    {
        // The key is the requested name ("Act"); Dictionary.Add throws if that name is already
        // present.
        m_objList.Add(((LoadUIData)ob).name, ((LoadUIData)ob).ob as GameObject);
        Init();
    }
    public void Init()
    {
        m_ListParent = transform.FindChild("ActiveList");
        SetData(Singleton<GameDataCenter>.GetInstance().activityList);
    }
    public void SetData(List<NoticeDto> list)
    {
        // A null list leaves the existing rows, and the panel's current active state, untouched.
        if (list == null)
        {
            return;
        }
        int childCount = m_ListParent.transform.childCount;
        if (childCount != 0)
        {
            // Walk backwards and detach before destroying: Destroy only takes effect at the end of
            // the frame, so unparenting takes the old row out of childCount and out of the list at
            // once.
            for (int i = childCount - 1; i >= 0; i--)
            {
                GameObject go = m_ListParent.transform.GetChild(i).gameObject;
                go.transform.parent = null;
                UnityEngine.Object.DestroyObject(go);
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            // The row prefab is taken from the Activitys panel's object list
            // (gameGlobal.g_activitys), not from this instance's m_objList.
            GameObject go = UnityEngine.Object.Instantiate(gameGlobal.g_activitys.m_objList["Act"]) as GameObject;
            go.transform.parent = m_ListParent;
            go.transform.localScale = Vector3.one;
            // Rows stack downward 140 units apart, so row 0 sits at y 0 and row 2 at y -280.
            go.transform.localPosition = new Vector3(0,-i*140,0);
            go.transform.FindChild("Title").GetComponent<UILabel>().text = list[i].name;
            // DetailClick parses this index back out of the name, so row names must stay plain
            // indices into activityList.
            go.name = i.ToString();
            string tempStr = string.Empty;
            // At most three type names are listed, numbered from 1, and each ends with a newline;
            // two names "A" and "B" give "1.A\n2.B\n".
            if (list[i].typeNames.Count > 3)
            {
                for (int n = 0; n < 3; n++)
                {
                    tempStr += (n+1).ToString() +"."+ list[i].typeNames[n] + "\n";
                }
            }
            else
            {
                for (int n = 0; n < list[i].typeNames.Count; n++)
                {
                    tempStr += (n + 1).ToString() + "." + list[i].typeNames[n] + "\n";
                }
            }
            go.transform.FindChild("contain").GetComponent<UILabel>().text = tempStr;
            ResourceMoudleData rmd = (ResourceMoudleData)Singleton<fileMgr>.GetInstance().GetData(list[i].imageId, CsvType.CSV_TYPE_RESOUCE);
            // An image id with no resource entry falls back to a fixed entry, so the icon still
            // gets a sprite path.
            if (rmd == null)
                rmd = (ResourceMoudleData)Singleton<fileMgr>.GetInstance().GetData(57002, CsvType.CSV_TYPE_RESOUCE);
            go.transform.FindChild("Bg/icon").gameObject.SetActive(true);
            go.transform.FindChild("Bg/icon").GetComponent<UISprite>().spriteName = rmd.path;
            go.transform.FindChild("Date").GetComponent<UILabel>().text = SetDateTime(list[i].startDate) + " -- " + SetDateTime(list[i].endDate);
            go.transform.FindChild("Lv").GetComponent<UILabel>().text = list[i].lvLimit.ToString();
            // Start and end hours get ".00" appended, so 9 and 18 display as "9.00 -- 18.00".
            go.transform.FindChild("Time").GetComponent<UILabel>().text = list[i].startTime + ".00 -- " + list[i].endTime + ".00";
            UIEventListener.Get(go.transform.FindChild("btn").gameObject).onClick += DetailClick;
            m_DetailShow = transform.FindChild("ShowDetail");
            UIEventListener.Get(m_DetailShow.FindChild("Close").gameObject).onClick += CloseShow;
        }
        gameObject.SetActive(true);
    }
    Transform m_DetailShow;
    public void CloseShow(UnityEngine.GameObject go)
    {
        m_DetailShow.gameObject.SetActive(false);
    }
    public void DetailClick(UnityEngine.GameObject go)
    {
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        // The clicked object is the row's button; its parent is the row, which SetData named with
        // its index.
        int n = int.Parse(go.transform.parent.name);
        // Reads the shared activityList directly, so that list must still match the one the rows
        // were built from.
        m_DetailShow.FindChild("Scroll View/Text/Name").GetComponent<UILabel>().text = Singleton<GameDataCenter>.GetInstance().activityList[n].name;
        m_DetailShow.FindChild("Scroll View/Text/Date").GetComponent<UILabel>().text = SetDateTime(Singleton<GameDataCenter>.GetInstance().activityList[n].startDate) + " -- " + SetDateTime(Singleton<GameDataCenter>.GetInstance().activityList[n].endDate);
        m_DetailShow.FindChild("Scroll View/Text/Time").GetComponent<UILabel>().text = Singleton<GameDataCenter>.GetInstance().activityList[n].startTime + ".00 -- " + Singleton<GameDataCenter>.GetInstance().activityList[n].endTime + ".00";
        m_DetailShow.FindChild("Scroll View/Text/Lv").GetComponent<UILabel>().text = Singleton<GameDataCenter>.GetInstance().activityList[n].lvLimit.ToString();
        m_DetailShow.FindChild("Scroll View/Text/Des").GetComponent<UILabel>().text = Singleton<GameDataCenter>.GetInstance().activityList[n].des;
        m_DetailShow.gameObject.SetActive(true);
    }

    public string SetDateTime(string sTime)
    {
        // The string must hold a whole number (long.Parse throws otherwise). After
        // server-to-client conversion it is used as DateTime ticks, and the result is
        // year.month.day without zero padding.
        long n = long.Parse(sTime);
        n = Singleton<GlobolFun>.GetInstance().SeverTimeToClientTime(n);
        DateTime m = new DateTime(n);
        return m.Year + "." + m.Month + "." + m.Day;
    }
    public void BackonClick(GameObject go)
    {
        Singleton<MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.BackButtonSound);
        gameGlobal.ClickEffect(go);
        gameObject.SetActive(false);
    }
}
