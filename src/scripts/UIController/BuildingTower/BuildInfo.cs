/*
 * Drives a building upgrade info panel whose layout depends on a state code: 1 shows hit points, 2
 * shows attack, and 3 shows pet capacity plus an experience bonus percentage. The constructor
 * binds the labels for that state, UpdateUI fills them from a BuildDto, and in state 1
 * UpdateDeltTime then counts the current hit points up from the old value to the new one, one step
 * per call.
 */
using UnityEngine;
using GameLogical;
using GameLogical.Building;
using common;

/// <summary>
/// 构建信息
/// </summary>
public class BuildInfo : AppUtility.BassStruct
{
    private UILabel m_CurNum;
    private UILabel m_NewtNum;
    private UILabel m_Curzhi;
    private UILabel m_Nextzhi;

    /// <summary>
    /// 建筑物Lv
    /// </summary>
    private UILabel m_BuildLv;

    /// <summary>
    /// 建筑物名称
    /// </summary>
    private UILabel m_BuildName;

    /// <summary>
    /// 建筑物图标
    /// </summary>
    private UISprite m_BuildIcon;

    private int attackAf;
    private int attackBe;
    private bool attackFi = false;


    public BuildInfo(GameObject go, int state)
    {
        // Only states 1 to 3 bind the value labels, and only state 3 binds the percentage pair, so
        // UpdateUI needs the same state that was passed here.
        if (state == 1 || state == 2)
        {
            m_CurNum = go.transform.FindChild("CurNum").GetComponent<UILabel>();
            m_NewtNum = go.transform.FindChild("NextNum").GetComponent<UILabel>();
        }

        else if (state == 3)
        {
            m_CurNum = go.transform.FindChild("CurNum").GetComponent<UILabel>();
            m_NewtNum = go.transform.FindChild("NextNum").GetComponent<UILabel>();
            m_Curzhi = go.transform.FindChild("Curzhi").GetComponent<UILabel>();
            m_Nextzhi = go.transform.FindChild("NextzhiNum").GetComponent<UILabel>();
        }
        

        // For every state, the name, level and icon labels are found under CurItem, reached
        // through the parent of go.
        m_BuildLv = go.transform.parent.FindChild("CurItem/Lv").GetComponent<UILabel>();
        m_BuildName = go.transform.parent.FindChild("CurItem/Name").GetComponent<UILabel>();
        m_BuildIcon = go.transform.parent.FindChild("CurItem/Icon").GetComponent<UISprite>();
    }

    public void UpdateUI(BuildDto buildDto, BuildDto oldbuildDto, int state)
    {
        // The count-up starts from the old hp, or from the new hp when there is no old DTO or its
        // hp is 0, which leaves nothing to animate. Example: old hp 100 and new hp 103 give
        // attackBe 100 and attackAf 103.
        attackFi = state == 1;
        attackAf = buildDto.hp;
        if (oldbuildDto!=null)
        {
            attackBe = oldbuildDto.hp;
            if (oldbuildDto.hp==0)
            {
                attackBe = buildDto.hp;
            }
        }
        else
        {
            attackBe = buildDto.hp;
        }
       
        

        
        if (state == 1)
        {
            // The final value is written here first; UpdateDeltTime then overwrites it with each
            // step of the count-up.
            m_CurNum.text = buildDto.hp.ToString();
            m_NewtNum.text = buildDto.nextHp.ToString();
            m_BuildLv.text = "lv." + buildDto.lv.ToString();
            m_BuildName.text = buildDto.name;
            ResourceMoudleData resourceMoudleData=(ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(buildDto.imageId,CsvType.CSV_TYPE_RESOUCE);
            m_BuildIcon.spriteName = resourceMoudleData.name;
        }
        else if (state == 2)
        {
            m_CurNum.text = buildDto.jiantaAttack.ToString();
            m_NewtNum.text = buildDto.nextAttack.ToString();
            m_BuildLv.text = "lv." + buildDto.lv.ToString();
            m_BuildName.text = buildDto.name;
            ResourceMoudleData resourceMoudleData = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(buildDto.imageId, CsvType.CSV_TYPE_RESOUCE);
            m_BuildIcon.spriteName = resourceMoudleData.name;
        }
        else if (state == 3)
        {
            m_CurNum.text = buildDto.maxPetCount.ToString();
            m_NewtNum.text = buildDto.nextPetCount.ToString();
            m_Curzhi.text = buildDto.addExp.ToString()+"%";
            m_Nextzhi.text = buildDto.nextaddExp.ToString()+"%";
            m_BuildLv.text = "lv." + buildDto.lv.ToString();
            m_BuildName.text = buildDto.name;
            ResourceMoudleData resourceMoudleData = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(buildDto.imageId, CsvType.CSV_TYPE_RESOUCE);
            m_BuildIcon.spriteName = resourceMoudleData.name;
        }
    }

    public void UpdateDeltTime(float timeDelt)
    {
        if (!attackFi)
        {
            return;
        }

        // Continuing the example, three calls show 101, 102 and 103, and the fourth stops; if the
        // new hp is lower than the old, the first call stops without changing the label.
        if (attackBe < attackAf)
        {
            attackBe += 1;
            m_CurNum.text = attackBe.ToString();
        }
        else
        {
            attackFi = false;
        }
       
    }
}
