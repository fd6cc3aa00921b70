/*
 * Drives a building page with three selectable buildings (city wall, tower and pet hall) and a
 * shared upgrade section. The constructor wires the back, upgrade and clear-cooldown buttons to
 * OnClick and creates a PlayerInfo on the parent. OnClick sets m_CurState from the clicked
 * object's name, SetSharpSelect shows the matching info panel, and UpdateDate swaps in a new
 * BuildDto and refreshes that state's BuildInfo. Update runs each frame, refreshing PlayerInfo and
 * advancing the active BuildInfo by Time.deltaTime. m_BuildInfoList is indexed by state: 0 city, 1
 * tower, 2 pet.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using GameMessgeHandle;
using GameLogical;
using GameLogical.Building;
using GameLogical.GameEnitity;
using AppUtility;
using MuscClip;

/// <summary>
/// 新的爬塔页
/// </summary>
public class TowerPage : UIParent
{
    //父类节点
    private Transform m_parent;

    //构建信息集合
    private List<BuildInfo> m_BuildInfoList;

    private BuildInfo m_BuildInfo;

    public GameLogical.Building.BuildDto m_CurBuildDto;

    public PlayerInfo m_PlayerInfo;


    private CurState m_CurState;


    /// <summary>
    /// The base receives the child named GameObject while m_parent keeps the whole transform; every
    /// FindChild path here is relative to m_parent.
    /// </summary>
    public TowerPage(Transform transform):base(transform.FindChild("GameObject").gameObject)
    {
        m_parent = transform;
        m_BuildInfoList = new List<BuildInfo>();
        // Starting in CITY means show and Update first use list index 0.
        m_CurState = CurState.CITY;
        //返回按钮事件
        UIEventListener.Get(transform.FindChild("RightTop/goBack").gameObject).onClick += OnClick;

        //建筑升级事件
        UIEventListener.Get(transform.FindChild("GameObject/Need/Button").gameObject).onClick += OnClick;
        //清空升级按钮
        UIEventListener.Get(transform.FindChild("GameObject/Need/ClearButton").gameObject).onClick += OnClick;
        m_PlayerInfo = new PlayerInfo(m_parent.gameObject);
    }

    public override void show()
    {
        base.show();
        switch (m_CurState)
        {
            case CurState.CITY:
                break;
                case CurState.PET:
                break;
                case CurState.TOWER:
                break;
        }
        UpdateDate();
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    public void SetSharpSelect(GameObject go)
    {
        m_parent.FindChild("GameObject/SelectInfo/CityInfo").gameObject.SetActive(false);
        m_parent.FindChild("GameObject/SelectInfo/PetInfo").gameObject.SetActive(false);
        m_parent.FindChild("GameObject/SelectInfo/TowerInfo").gameObject.SetActive(false);

        // All three panels are switched off first so that only one stays on, and the first branch
        // whose name or state matches wins. From OnClick the state was already set from the same
        // name, so they agree; for any other name the current state decides, e.g. state TOWER
        // shows TowerInfo.
        if (go.name.Equals("City")||m_CurState==CurState.CITY)
        {
            m_parent.FindChild("GameObject/SelectInfo/CityInfo").gameObject.SetActive(true);
            base.show();
        }
        else if (go.name.Equals("Pet") || m_CurState == CurState.PET)
        {
            m_parent.FindChild("GameObject/SelectInfo/PetInfo").gameObject.SetActive(true);
            base.show();
        }
        else if (go.name.Equals("Tower") || m_CurState == CurState.TOWER)
        {
            m_parent.FindChild("GameObject/SelectInfo/TowerInfo").gameObject.SetActive(true);
            base.show();
        }
    }

    private void OnClick(GameObject go)
    {
        if (go.name.Equals("goBack"))
        {
            // Hides the building tower UI before showing the main page; return skips the panel and
            // data refresh.
            gameGlobal.g_BuildingTower.hide();
            gameGlobal.GameMainShow();
            return;
        }

        //选择城墙
        if (go.name.Equals("City"))
        {
            m_CurState = CurState.CITY;
            

        }
            //设择宠物馆
        else if (go.name.Equals("Pet"))
        {
            m_CurState = CurState.PET;
        }
            //选择爬塔
        else if (go.name.Equals("Tower"))
        {
            m_CurState = CurState.TOWER;
        }
        else
        {
            //升级建筑按钮
            if (go.name.Equals("Button"))
            {
                // m_CurBuildDto must be non-null here, or reading its id throws. return leaves the
                // selected panel and data untouched.
                UpgradeBuilding upgradeBuilding = new UpgradeBuilding();
                upgradeBuilding.buildId = m_CurBuildDto.id;
                main.SendNetMessage(BuildingMessageRegister.UPGRADE_BUILD,upgradeBuilding.structToDic());

                return;

            }
                //清空升级时间
            else if (go.name.Equals("ClearButton"))
            {
                // The dictionary holds the build id taken at click time, and the delegate captures
                // it. CLEAR_BUILD_CD is sent only when g_Show invokes that delegate. The title
                // joins GetStr(419), the build's money and GetStr(420).
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("buildId",m_CurBuildDto.id);
                string showtitle = gameGlobal.GetStr(419) + m_CurBuildDto.money + gameGlobal.GetStr(420);
                gameGlobal.g_Show.Show(null, showtitle, delegate()
                {

                    main.SendNetMessage(BuildingMessageRegister.CLEAR_BUILD_CD, data);

                }

                );
            }
        }

        // ClearButton is excluded so that clearing does not refresh; City, Pet, Tower and
        // unmatched names re-select the panel and reload data.
        if (!go.name.Equals("ClearButton"))
        {
            SetSharpSelect(go);
            UpdateDate();
        }
       
    }

    /// <summary>
    /// 升级时候的特效
    /// </summary>
    public void UpgradeEffect()
    {

        GameObject curSharp = m_parent.FindChild("GameObject/SelectInfo/CurItem").gameObject;

        // The prefab is looked up by name; if the resource manager returns null, reading its name
        // on the next lines throws.
        GameObject unLockObj = gameGlobal.g_rescoureMgr.GetGameObjectResource("upgrade-effect 1");
        AppUtility.Singleton<LeveUp.PowerUpshow>.GetInstance().AnimationShow();
        Debug.Log(unLockObj.name);
        GameObject unLock = Object.Instantiate(unLockObj) as GameObject;
        // The copy is parented under CurItem at local position (0, 0, -1) with unit scale, so it
        // follows that item's transform.
        unLock.transform.parent = curSharp.transform;
        unLock.transform.localPosition = new Vector3(0, 0, -1);
        unLock.transform.localScale = Vector3.one;
        // The instance needs a child named gameGlobal.CREATURE with an Animation holding a clip
        // named effect; otherwise FindChild returns null and this throws.
        unLock.transform.FindChild(gameGlobal.CREATURE).gameObject.animation.Play("effect");
       AppUtility.Singleton<MusicClipMgr>.GetInstance().MusicClips("UI_strengthen");

   

    }


    public override void hide()
    {
        // Deactivates the whole parent rather than calling base.hide, so the back button's region
        // is hidden too.
        m_parent.gameObject.SetActive(false);
    }

    public void Update()
    {
        // PlayerInfo is refreshed every frame with the player data and the current build. Then
        // only the active state's BuildInfo gets deltaTime: CITY uses 0, TOWER 1 and PET 2.
        m_PlayerInfo.UpdateUI(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData, m_CurBuildDto);
        if (m_CurState == CurState.CITY)
        {
            m_BuildInfoList[0].UpdateDeltTime(Time.deltaTime);
        } 
        else if (m_CurState == CurState.TOWER)
        {
            m_BuildInfoList[1].UpdateDeltTime(Time.deltaTime);
        }
        else if (m_CurState == CurState.PET)
        {
           m_BuildInfoList[2].UpdateDeltTime(Time.deltaTime);
        }
    }


    public void UpdateDate()
    {
        // Keeps the previous dto so BuildInfo.UpdateUI receives both old and new. The third
        // argument is the state's enum value (1, 2 or 3), while the list index is that value minus
        // one.
        BuildDto oldBuildDto = m_CurBuildDto;
        
        if (m_CurState == CurState.CITY)
        {
            m_CurBuildDto = GetBuildDtoData(m_CurState);
            m_BuildInfoList[0].UpdateUI(m_CurBuildDto,oldBuildDto,1);
        }
        else if (m_CurState == CurState.TOWER)
        {
            m_CurBuildDto = GetBuildDtoData(m_CurState);
            m_BuildInfoList[1].UpdateUI(m_CurBuildDto, oldBuildDto, 2);
        }
        else if (m_CurState == CurState.PET)
        {
            m_CurBuildDto = GetBuildDtoData(m_CurState);
            m_BuildInfoList[2].UpdateUI(m_CurBuildDto, oldBuildDto, 3);
        }

        m_PlayerInfo.UpdateUI(AppUtility.Singleton<GameDataCenter>.GetInstance().playerData, m_CurBuildDto);
      
    }

    private BuildDto GetBuildDtoData(CurState state)
    {
       
        return null;
    }



    /// <summary>
    /// Values start at 1, so each state's list slot in m_BuildInfoList is its value minus one.
    /// </summary>
    enum CurState
    {
        /// <summary>
        /// 城墙
        /// </summary>
        CITY=1,
        /// <summary>
        /// 塔
        /// </summary>
        TOWER =2,
        /// <summary>
        /// 宠物馆
        /// </summary>
        PET =3,
    }

}
