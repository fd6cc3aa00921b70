/*
 * Drives a tutorial overlay that darkens the screen around a rectangular hole and points a finger
 * at a target. Each frame, Update calls SetMask, which rebuilds four panels (Top, Bot, Left,
 * Right) around the hole given by x, y, w and h, plus an outline and an optional clickable
 * highlight. Update also restarts the NPC eye animation every three seconds. Based on
 * NewPlayerGuide.curGuide, it configures and starts or stops the finger's CreateRuntime path.
 * Clicks on the panels reach MaskClick, which advances the guide only while m_HightLight is set.
 * Start must run first, because it looks up the child transforms that every other method uses.
 */
using System.Collections.Generic;

using GameLogical;

using UnityEngine;

using GameLogical.GameEnitity;

using GameLogical.Guide;


public class guideMask : MonoBehaviour

{
    public delegate void Callback();



    /// <summary>
    /// Left edge of the hole in local units. SetMask assumes a layout 960 wide and centred at 0, so
    /// x lies between -480 and 480.
    /// </summary>
    public float x;


    /// <summary>
    /// Top edge of the hole. The layout is 640 tall and centred at 0, and the hole extends downward
    /// from y by h.
    /// </summary>
    public float y;


    public float h;


    /// <summary>
    /// Hole width; the Right panel starts at x + w.
    /// </summary>
    public float w;


    /// <summary>
    /// Alpha applied to the four surrounding panels; the Round outline is always drawn fully
    /// opaque.
    /// </summary>
    public float a;


    /// <summary>
    /// When true, the next SetMask call plays the NPC mouth talk animation once and then clears
    /// this flag.
    /// </summary>
    public bool m_CanPlayEffect = true;



    private Transform Top;


    private Transform Bot;


    private Transform Left;


    private Transform Right;


    private Transform Middle;


    private Transform Round;


    /// <summary>
    /// Time of the last eye animation restart; Update replays the animation once 3 seconds have
    /// passed.
    /// </summary>
    private float Temptime;


    /// <summary>
    /// Shows the clickable Middle overlay over the hole and lets MaskClick advance the guide.
    /// </summary>
    public bool m_HightLight;


    public bool m_MiddleClick;


    public int Service;


    public static bool isGuide = false;



    private GuideMoudleData data;


    public Camera rootCamera;



    public float m_Needtime;


    /// <summary>
    /// Time.time reference that the countdown is measured from.
    /// </summary>
    public float m_MackTime;


    /// <summary>
    /// While true, Update polls TimeCountor every frame.
    /// </summary>
    public bool m_isCount;



    private Callback callback;

    /// <summary>
    /// Sends GuideSendTimeCountMessage once the interval has passed. Clearing m_isCount stops it
    /// being sent again on later frames. For example, m_MackTime 10 and m_Needtime 5 fire on the
    /// first frame after time 15.
    /// </summary>
    public void TimeCountor()

    {
        if (Time.time - this.m_MackTime > this.m_Needtime)
        {
            this.m_isCount = false;
            GuideSendTimeCountMessage msg = new GuideSendTimeCountMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
    }



    /// <summary>
    /// Caches the child panels and starts the eye animation. It routes clicks on every panel except
    /// Round to MaskClick, so clicks outside the hole are caught too.
    /// </summary>
    private void Start()

    {
        this.Top = base.transform.FindChild("Top");
        this.Bot = base.transform.FindChild("Bot");
        this.Left = base.transform.FindChild("Left");
        this.Right = base.transform.FindChild("Right");
        this.Middle = base.transform.FindChild("Middle");
        this.Round = base.transform.FindChild("Round");
        this.Temptime = Time.time;
        base.transform.FindChild("NPC/eye/creature").animation.Play("effect");
        UIEventListener.Get(this.Top.gameObject).onClick += new UIEventListener.VoidDelegate(MaskClick);
        UIEventListener.Get(this.Bot.gameObject).onClick += new UIEventListener.VoidDelegate(MaskClick);
        UIEventListener.Get(this.Right.gameObject).onClick += new UIEventListener.VoidDelegate(MaskClick);
        UIEventListener.Get(this.Left.gameObject).onClick += new UIEventListener.VoidDelegate(MaskClick);
        UIEventListener.Get(this.Middle.gameObject).onClick += new UIEventListener.VoidDelegate(MaskClick);
        // The camera is taken from the transform three levels up the hierarchy.
        this.rootCamera = base.transform.parent.parent.parent.GetComponent<Camera>();
    }



    public static void SetNextStep()

    {
    }



    private void Update()

    {
        if (m_isCount)
        {
            TimeCountor();
        }
        this.SetMask();
        if (Time.time - this.Temptime >= 3f)
        {
            this.Temptime = Time.time;
            base.transform.FindChild("NPC/eye/creature").GetComponent<NpcAniFun>().ReSetblinkTimes();
            base.transform.FindChild("NPC/eye/creature").animation.Play("effect");
        }
        int id = NewPlayerGuide.curGuide;
        // The enabled state of CreateRuntime acts as a flag. The finger path is set up only while
        // it is disabled, so the setup happens once per guide step.
        bool isEffectPlay = base.transform.FindChild("Finger").GetComponent<CreateRuntime>().enabled;
        if (id == 102 || id == 105 || id == 110 || id == 2000)
        {
            if (!isEffectPlay)
            {
                // Monster index 0 is read for all four of these steps, including 2000, so the
                // monster list must not be empty. Step 105 needs at least three pets.
                List<CCreature> tempMonsterList = EnitityMgr.GetInstance().
                GetMonsterList();
                List<CCreature> tempPetList = EnitityMgr.GetInstance().GetPetList
                ();
                GameLogical.GameEnitity.CMonster monster = (object)tempMonsterList
                [0] as GameLogical.GameEnitity.CMonster;
                Vector3 needPosition = tempMonsterList[0].GetRenderObject().transform.position;
                if (id == 110)
                {
                    // The loop does not stop at a match, so the last monster whose profession is
                    // 15 becomes the target.
                    for (int i = 0; i < tempMonsterList.Count; i++)
                    {
                        MonsterMoudleData mo = (MonsterMoudleData)common.fileMgr.GetInstance().
                        GetData(tempMonsterList[i].GetFightCreatureData().moudleID,
                        common.CsvType.CSV_TYPE_MONSTER);
                        if (mo.profession == 15)
                        {
                            needPosition = tempMonsterList[i].GetRenderObject().transform.position;
                        }
                    }
                }
                if (id == 105)
                {
                    needPosition = tempPetList[2].GetRenderObject().transform.position;
                }
                // The target's world position is shifted by (-60, -40) and divided by scalFit to
                // give UI coordinates. For example, (300, 200) with scalFit 2 becomes (120, 80).
                needPosition.x -= 60f;
                needPosition.y -= 40f;
                needPosition.x /= common.common.scalFit;
                needPosition.y /= common.common.scalFit;
                base.transform.FindChild("Finger").gameObject.SetActive(true);
                base.transform.FindChild("Finger").localScale = Vector3.one;
                base.transform.FindChild("Finger").localRotation = Quaternion.
                Euler(Vector3.zero);
                // Steps 102, 105 and 110 each start the finger at a fixed point and set pet skill
                // range 3, 2 or 1. The end point is 50 units right of the target.
                if (id != 2000)
                {
                    if (id == 102)
                    {
                        base.transform.FindChild("Finger").GetComponent<CreateRuntime>
                        ().startPos = new Vector3(135f, -294f, 0);
                        gameGlobal.g_fightSceneUI.SetPetSkillRange(3);
                    }
                    else if (id == 105)
                    {
                        base.transform.FindChild("Finger").GetComponent<CreateRuntime>
                        ().startPos = new Vector3(25, -326, 0);
                        gameGlobal.g_fightSceneUI.SetPetSkillRange(2);
                    }
                    else if (id == 110)
                    {
                        base.transform.FindChild("Finger").GetComponent<CreateRuntime>
                        ().startPos = new Vector3(-108, -326, 0);
                        gameGlobal.g_fightSceneUI.SetPetSkillRange(1);
                    }
                    base.transform.FindChild("Finger").GetComponent<CreateRuntime>().
                    endPos = new Vector3(needPosition.x + 50, needPosition.y, 0f);
                }
                else
                {
                    // Step 2000 ignores the target. The finger moves along y -308 to a pet icon
                    // slot; slots are 124 units apart starting at -199, so sequence 2 gives x 49.
                    base.transform.FindChild("Finger").GetComponent<CreateRuntime>
                    ().startPos = new Vector3(315, -308, 0);
                    base.transform.FindChild("Finger").GetComponent<CreateRuntime>
                    ().endPos = new Vector3((float)(-199 + 124 * GameDataCenter.GetInstance().
                    PetChangeIconSequence), -308, 0);
                }
                base.transform.FindChild("Finger").GetComponent<CreateRuntime>().enabled = true;
            }
        }
        // Steps 103, 106, 111 and 2001 stop a running finger, reset its progress and leave the
        // fingertip sprite fully visible.
        if (id == 103 || id == 106 || id == 111 || id == 2001)
        {
            if (isEffectPlay)
            {
                base.transform.FindChild("Finger").GetComponent<CreateRuntime>().tempT =
                0;
                base.transform.FindChild("Finger").GetComponent<CreateRuntime>().enabled =
                false;
                base.transform.FindChild("Finger/Fin").GetComponent<UISprite>().alpha
                = 1;
            }
        }
    }



    public void SetMask()

    {
        if (m_CanPlayEffect)
        {
            base.transform.FindChild("NPC/mouth/creature").GetComponent<NpcAniFun>
            ().ReSettalkTimes();
            base.transform.FindChild("NPC/mouth/creature").animation.Play("effect");
            m_CanPlayEffect = false;
        }
        int u_offset = 0;
        int d_offset = 0;
        // Screens narrower than 3:2, such as 4:3, add 90 to the Top and Bot heights. Their
        // collider centres shift by 45, half of that, so the colliders follow the taller sprites.
        if ((float)Screen.width / (float)Screen.height < 1.5)
        {
            u_offset = 90;
            d_offset = 45;
        }
        float x = this.x;
        float y = this.y;
        float h;
        float w = this.w;
        h = this.h;
        // Top sits 0.4 above the hole edge and covers from y up to 320. For example, y 100 gives
        // height 220 and collider centre y 111.
        this.Top.localPosition = new Vector3(0f, y - 0.4f, 0f);
        this.Top.GetComponent<UISprite>().width = 960;
        this.Top.GetComponent<UISprite>().height = (int)(320f - y + u_offset);
        Top.GetComponent<BoxCollider>().size = Top.GetComponent<UISprite>().localSize;
        Top.GetComponent<BoxCollider>().center = new Vector3(0, (int)(320f - y) / 2 + 1 + d_offset,
        0);
        this.Top.GetComponent<UISprite>().alpha = a;
        // Bot starts at the hole's lower edge y - h and reaches -320. For example, y 100 and h 80
        // give height 340 and collider centre y -171.
        this.Bot.localPosition = new Vector3(0f, y - h +
        0.4f, 0f);
        this.Bot.GetComponent<UISprite>().width = 960;
        this.Bot.GetComponent<UISprite>().height = (int)(320f + y - h + u_offset);
        Bot.GetComponent<BoxCollider>().size = Bot.GetComponent<UISprite>().localSize;
        Bot.GetComponent<BoxCollider>().center = new Vector3(0, (int)(320f + y - h) / -2 - 1 - d_offset,
        0);
        Bot.GetComponent<UISprite>().alpha = a;
        // Left spans only the hole's rows, from the left screen edge to x with one unit of
        // overlap. Its negative collider centre makes it extend leftward: x -100 gives width 381
        // and centre x -191.
        this.Left.localPosition = new Vector3(x, y, 0f);
        this.Left.GetComponent<UISprite>().width = (int)(480f + x + 1);
        this.Left.GetComponent<UISprite>().height = (int)h;
        Left.GetComponent<BoxCollider>().size = Left.GetComponent<UISprite>().localSize;
        Left.GetComponent<BoxCollider>().center = new Vector3((int)(480f + x) / -2 - 1,
        (int)h / -2, 0);
        Left.GetComponent<UISprite>().alpha = a;
        // Right spans from x + w to 480. For example, x -100 and w 200 give width 381 and collider
        // centre x 191.
        this.Right.localPosition = new Vector3(x + w, y, 0f);
        this.Right.GetComponent<UISprite>().width = (int)(480f - x - w + 1);
        this.Right.GetComponent<UISprite>().height = (int)h;
        Right.GetComponent<BoxCollider>().size = Right.GetComponent<UISprite>().
        localSize;
        Right.GetComponent<BoxCollider>().center = new Vector3((int)(480f - x - w) / 2
        + 1, (int)h / -2, 0);
        Right.GetComponent<UISprite>().alpha = a;
        // Round outlines the hole and is 0.8 wider before truncation. It gets no collider update
        // and no click handler.
        this.Round.localPosition = new Vector3(x, y, 0f);
        this.Round.GetComponent<UISprite>().width = (int)(w + 0.8f);
        this.Round.GetComponent<UISprite>().height = (int)h;
        this.Round.GetComponent<UISprite>().alpha = 1;
        // With highlight on, Middle fills the hole at alpha 0.1 and its collider catches clicks
        // inside the hole. Otherwise Middle is deactivated.
        if (this.m_HightLight)
        {
            if (!this.Middle.gameObject.activeSelf)
            {
                this.Middle.gameObject.SetActive(true);
            }
            this.Middle.localPosition = new Vector3(x, y, 0f);
            this.Middle.GetComponent<UISprite>().width = (int)w;
            this.Middle.GetComponent<UISprite>().height = (int)h;
            Middle.GetComponent<BoxCollider>().size = Middle.GetComponent<UISprite>
            ().localSize;
            Middle.GetComponent<BoxCollider>().center = new Vector3((int)w / 2, (int)h / -2,
            0);
            Middle.GetComponent<UISprite>().alpha = 0.1f;
        }
        else
        {
            if (this.Middle.gameObject.activeSelf)
            {
                this.Middle.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Ignores clicks unless m_HightLight is set. It then reads NewPlayerGuide.isGuide, not this
    /// class's own isGuide, to choose between sending a GuideCheckMessage and calling
    /// SetNextStep(false).
    /// </summary>
    private void MaskClick(GameObject go)

    {
        if (m_HightLight)
        {
            if (NewPlayerGuide.isGuide)
            {
                GuideCheckMessage msg = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(msg);
            }
            else
            {
                NewPlayerGuide.SetNextStep(false);
            }
        }
    }
}
