using System.Collections.Generic;
using UnityEngine;
using common;
using AppUtility;
using GameEvent;
using GameLogical;
using GameLogical.Guide;
using GameLogical.GameLevel;
using GameMessgeHandle;

/// <summary>
/// 新手引导
/// 主线引导按服务器记录的步数(m_Webstep)分段进行，每段是引导表里连续编号的一串步骤(如100-113)；
/// 一段做完就把新的步数发给服务器，全部做完后不再引导(isGuide为false)。
/// 主线之外还有可选引导(m_OptinalStep里记着还没做的)，在开放新功能时提示一次。
/// 每一步按引导表显示遮罩：挖空的区域、说明文字、手指。
/// </summary>
public class NewPlayerGuide : AppUtility.Singleton<NewPlayerGuide>, IEvent
{
    /// <summary>
    /// 由代码直接打开的可选引导的第一步
    /// </summary>
    public enum GuideType
    {
        // 装备强化
        GUIDE_TYPE_EQUIP_STRENGTH = 1100,
        // 成就
        GUIDE_TYPE_ACHIEVE = 1200,
        // 好友
        GUIDE_TYPE_FRIEND = 1300,
        // 怪物入侵
        GUIDE_TYPE_MONSTER_INVASION = 1400,
        // 宠物等级达到后(技能升级)
        GUIDE_TYPE_PET_SKILL_UP = 1502,
        // 装备升品
        GUIDE_TYPE_EQUIP_RAISE = 1602,
        // 竞技场
        GUIDE_TYPE_PK = 1700,
        // 排行
        GUIDE_TYPE_RANK = 1800,
        // 布阵
        GUIDE_TYPE_FORMATION = 1900,
        // 战斗中换宠
        GUIDE_TYPE_CHANGE_PET = 2000,
        // 宝石镶嵌
        GUIDE_TYPE_EQUIP_INLAY = 2102,
        // 宠物等级达到后(进化)
        GUIDE_TYPE_PET_EVOLVE = 2302,
        // 连输三次后的引导
        GUIDE_TYPE_LOSE = 2500,
    }

    // 主线引导的段数，服务器记录的步数到这里引导结束
    public const int GUIDE_WEB_STEP_END = 10;

    // 等进入地图后再按步数继续的标记
    public const int GUIDE_WAIT_MAP = 10001;

    // 等回到主城再按步数继续的标记
    public const int GUIDE_WAIT_MAIN = 10000;

    // 等进入招募界面的标记
    public const int GUIDE_WAIT_RECRUIT = 10007;

    // 引导表
    public const string GUIDE_CSV = "csv/guide";

    // 引导遮罩预设
    public const string GUIDE_MASK = "GuideMask";

    // 定时步骤停留的时间
    public const float GUIDE_WAIT_TIME = 2f;

    // 当前引导步骤
    public static int curGuide;

    // 是否在主线引导中
    public static bool isGuide;

    // 服务器记录的主线引导步数
    public static int m_Webstep;

    // 还没做过的可选引导，如 "12,13,14,"
    public static string m_OptinalStep = string.Empty;

    // 刚升级开放的功能(功能开放表ID)，如 "3,27,"
    public static string m_ButtonShow = string.Empty;

    // 战斗结束后回主城
    public static bool m_BackMain;

    // 可选引导做完，回主城时清掉
    public static bool m_Refresh;

    // 连输后的引导中
    public static bool m_loseGuide;

    // 已按背包数据检查过引导
    public static bool m_CheckPackage;

    // 没有引导时的步骤号
    public static int m_GuideEnd = 0;

    // 开放功能 -> 可选引导编号、第一步
    protected static int[,] s_optinalGuide = new int[,]
    {
        { 27, 12, (int)GuideType.GUIDE_TYPE_ACHIEVE },
        { 3, 13, (int)GuideType.GUIDE_TYPE_FRIEND },
        { 11, 14, (int)GuideType.GUIDE_TYPE_MONSTER_INVASION },
        { 10, 17, (int)GuideType.GUIDE_TYPE_PK },
        { 5, 19, (int)GuideType.GUIDE_TYPE_FORMATION },
    };

    protected csvReader m_guideData;

    protected guideMask m_mask;

    // 正在显示的步骤，没有显示时为m_GuideEnd
    protected int m_showGuide = m_GuideEnd;

    public static void CheckGuide()
    {
        GetInstance().Check();
    }

    public static void CheckGuide2(GuideType type)
    {
        GetInstance().ShowStep((int)type);
    }

    /// <summary>
    /// 点遮罩进入可选引导的下一步(不是主线引导时)
    /// </summary>
    public static void SetNextStep(bool isSend)
    {
        // The step being left is kept before NextStep moves curGuide; the server gets its group,
        // e.g. 1203 / 100 = 12.
        int doneStep = curGuide;
        GetInstance().NextStep();
        if (isSend)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("step", doneStep / 100);
            main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
        }
    }

    public void OnMessage(EventMessageBase message)
    {
        // Only guide messages are handled here.
        if (message.eventMessageModel != EventMessageModel.eEventMessageModel_Guide)
        {
            return;
        }
        switch ((GuideMessageAction)message.eventMessageAction)
        {
            case GuideMessageAction.guideInist:
                Inist();
                break;
            case GuideMessageAction.guideSet:
                Set();
                break;
            case GuideMessageAction.guideCheck:
                Check();
                break;
            case GuideMessageAction.guideCheck2:
                ShowStep(((GuideCheck2Message)message).guideStep);
                break;
            case GuideMessageAction.guideOne:
                HideMask();
                // Closes the mask and leaves no current step without telling the server.
                curGuide = m_GuideEnd;
                break;
            case GuideMessageAction.guideSendTimeCount:
                NextStep();
                break;
        }
    }

    /// <summary>
    /// 开始引导：读引导表，按服务器进度设置；新玩家开场介绍后出现选宠
    /// </summary>
    protected void Inist()
    {
        AppUtility.Singleton<GameDataCenter>.GetInstance().isGuideInist = true;
        // The table is loaded once; later calls only reset from the server state.
        if (m_guideData == null)
        {
            m_guideData = new csvReader(delegate(Dictionary<string, object> dic) { return new GuideMoudleData(dic); });
            TextAsset text = Resources.Load(GUIDE_CSV, typeof(TextAsset)) as TextAsset;
            m_guideData.LoadCsv(text.text);
        }
        Set();
        if (isGuide && m_Webstep == 0 && gameGlobal.gpetSelect != null && gameGlobal.gpetSelect.gameObject.activeSelf)
        {
            gameGlobal.gpetSelect.transform.FindChild("Pet").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 按服务器记录的进度设置：主线做完了就不再引导
    /// </summary>
    protected void Set()
    {
        GameLogical.GameEnitity.PlayerDto player = AppUtility.Singleton<GameDataCenter>.GetInstance().playerData;
        m_Webstep = player.webStep;
        // A null optional list counts as none, so Contains in CheckOptinal never sees null.
        m_OptinalStep = player.optinalStep == null ? string.Empty : player.optinalStep;
        isGuide = m_Webstep < GUIDE_WEB_STEP_END;
        if (!isGuide)
        {
            curGuide = m_GuideEnd;
        }
        else if (m_showGuide == m_GuideEnd)
        {
            curGuide = WaitStep();
        }
    }

    /// <summary>
    /// 检查：主线停了就继续，在主城开始的段回到主城才开始；当前步骤还没显示就显示；已显示就进入下一步。没有步骤时看有没有要提示的可选引导
    /// </summary>
    protected void Check()
    {
        // 选宠结束时停了引导，回到主城后按服务器进度继续主线，主城那段从200开始
        if (!isGuide && m_Webstep < GUIDE_WEB_STEP_END)
        {
            Set();
            // The curGuide < 200 check keeps a step already past the start of that segment.
            if (m_Webstep < 2 && curGuide < 200)
            {
                curGuide = 200;
            }
        }
        if (curGuide == GUIDE_WAIT_MAIN && gameGlobal.g_curPage == gameGlobal.g_mainUI)
        {
            // Back in the main city, the waited segment starts at (m_Webstep + 1) * 100, e.g. step
            // 4 gives 500.
            curGuide = (m_Webstep + 1) * 100;
        }
        // A step that is set but not yet shown is displayed; a number missing from the table falls
        // through.
        if (curGuide != m_showGuide && GetGuideData(curGuide) != null)
        {
            ShowStep(curGuide);
            return;
        }
        // Checking while a step is shown counts as finishing it.
        if (m_showGuide != m_GuideEnd)
        {
            NextStep();
            return;
        }
        if (!isGuide)
        {
            CheckOptinal();
        }
    }

    /// <summary>
    /// 当前步骤做完：有下一步就显示，否则这一段引导结束
    /// </summary>
    protected void NextStep()
    {
        if (GetGuideData(curGuide + 1) != null)
        {
            ShowStep(curGuide + 1);
        }
        else
        {
            EndGuide();
        }
    }

    /// <summary>
    /// 一段引导结束：主线还没做过的一段(N*100开始的那串)做完就把新步数N告诉服务器，全部做完后不再引导
    /// (步数0、1都从主城的200开始，200这段做完步数为2)
    /// </summary>
    protected void EndGuide()
    {
        // Counts as main progress only when the step is below the wait markers and its hundreds
        // group is past the server record, e.g. finishing 513 with m_Webstep 4 stores 5.
        bool isMain = m_Webstep < GUIDE_WEB_STEP_END && curGuide < GUIDE_WAIT_MAP && curGuide / 100 > m_Webstep;
        HideMask();
        if (isMain)
        {
            m_Webstep = curGuide / 100;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("step", m_Webstep);
            main.SendNetMessage(BuildingMessageRegister.GUIDE_NEXTSTEP, dic);
            // Reaching GUIDE_WEB_STEP_END ends main guiding.
            if (m_Webstep >= GUIDE_WEB_STEP_END)
            {
                isGuide = false;
            }
        }
        // The next segment waits on its WaitStep marker; after the last one there is no step.
        curGuide = isGuide ? WaitStep() : m_GuideEnd;
    }

    /// <summary>
    /// 一段主线开始前等待的步骤：前两段从主城开始(主城界面跳到200)，
    /// 招募那段等进招募界面(10007)，在主城开始的段等回到主城(10000)，其余等进入地图(10001)
    /// </summary>
    protected int WaitStep()
    {
        // Steps 0 and 1 wait for nothing and give no step.
        if (m_Webstep < 2)
        {
            return m_GuideEnd;
        }
        if (m_Webstep == 6)
        {
            return GUIDE_WAIT_RECRUIT;
        }
        if (m_Webstep == 5 || m_Webstep == 7 || m_Webstep == 8)
        {
            return GUIDE_WAIT_MAIN;
        }
        return GUIDE_WAIT_MAP;
    }

    /// <summary>
    /// 新开放的功能还没引导过，就显示它的引导
    /// </summary>
    protected void CheckOptinal()
    {
        // Splitting "3,27," gives "3", "27" and "", so ids match whole entries, not parts of them.
        string[] buttons = m_ButtonShow.Split(',');
        for (int i = 0; i < s_optinalGuide.GetLength(0); i++)
        {
            string buttonId = s_optinalGuide[i, 0].ToString();
            string step = s_optinalGuide[i, 1].ToString();
            if (System.Array.IndexOf(buttons, buttonId) != -1 && m_OptinalStep.Contains(step))
            {
                // The id is removed with its trailing comma so the same opening prompts only once;
                // at most one optional guide starts per check.
                m_ButtonShow = m_ButtonShow.Replace(buttonId + ",", string.Empty);
                ShowStep(s_optinalGuide[i, 2]);
                return;
            }
        }
    }

    public GuideMoudleData GetGuideData(int step)
    {
        // Null until Inist loads the table, so every step counts as missing before then.
        if (m_guideData == null)
        {
            return null;
        }
        BassStruct data;
        if (m_guideData.dataDic.TryGetValue(step, out data))
        {
            return data as GuideMoudleData;
        }
        return null;
    }

    /// <summary>
    /// 显示引导步骤：表里没有这一步就关掉遮罩
    /// </summary>
    public void ShowStep(int step)
    {
        // curGuide is set even for a step missing from the table, so a later NextStep continues
        // from that number.
        curGuide = step;
        GuideMoudleData data = GetGuideData(step);
        if (data == null)
        {
            HideMask();
            return;
        }
        // m_showGuide changes only for steps in the table, which lets Check tell a shown step from
        // a pending one.
        m_showGuide = step;
        if (m_mask == null)
        {
            // The mask is built once on first use and reused; local position and scale are reset
            // because setting the parent keeps the world transform.
            GameObject prefab = gameGlobal.g_rescoureMgr.GetGameObjectResource(GUIDE_MASK);
            GameObject ob = GameObject.Instantiate(prefab) as GameObject;
            ob.name = GUIDE_MASK;
            ob.transform.parent = GameObject.Find("UI/Camera/Guide/Panel").transform;
            ob.transform.localPosition = Vector3.zero;
            ob.transform.localScale = Vector3.one;
            m_mask = ob.GetComponent<guideMask>();
        }
        m_mask.gameObject.SetActive(true);

        // 挖空的区域，MidClick为1时点哪里都进入下一步，为2时停留一会自动进入下一步
        m_mask.x = data.x;
        m_mask.y = data.y;
        m_mask.w = data.w;
        m_mask.h = data.h;
        m_mask.a = data.a;
        m_mask.m_HightLight = data.MidClick == 1;
        m_mask.m_isCount = data.MidClick == 2;
        m_mask.m_MackTime = Time.time;
        m_mask.m_Needtime = GUIDE_WAIT_TIME;
        m_mask.m_CanPlayEffect = true;

        // 说明
        Transform npc = m_mask.transform.FindChild("NPC");
        npc.gameObject.SetActive(data.NPC == 1);
        npc.localPosition = new Vector3(data.Nx, data.Ny, 0);
        Transform label = m_mask.transform.FindChild("Label");
        label.localPosition = new Vector3(data.Lx, data.Ly, 0);
        label.GetComponent<UILabel>().text = data.str;

        // 手指
        Transform finger = m_mask.transform.FindChild("Finger");
        finger.gameObject.SetActive(data.Finger == 1);
        finger.localPosition = new Vector3(data.Fx, data.Fy, 0);
        finger.localRotation = Quaternion.Euler(new Vector3(0, 0, data.Fdir));

        // 战斗中需要玩家操作的一步先停住战斗
        if (data.Stop == 1)
        {
            AppUtility.Singleton<GameLevelMgr>.GetInstance().SetStop(true);
        }
    }

    public void HideMask()
    {
        // Clearing m_showGuide lets Check show the next step.
        m_showGuide = m_GuideEnd;
        if (m_mask != null)
        {
            m_mask.gameObject.SetActive(false);
        }
    }
}
