/*
 * Runs a 3-row by 10-column line-drawing match board. The player drags across neighbouring cells
 * of one colour, and releasing a chain of three or more clears it, along with any cells hit by
 * bomb elements in it. Surviving elements then drop down and the gaps are refilled. Select
 * messages reach SelectElement through OnMessage one cell at a time, while Update watches for the
 * mouse release and drives the timed phases each frame. After a clear, Smooth grows m_removeList,
 * JumpNum reports coloured counts, RemoveSmoothElement destroys the objects and nulls their grid
 * slots, Smoothing waits 0.3 seconds and calls Refresh, and MoveElement animates the fall until
 * the state returns to FREE. m_smoothState, m_removeList and m_ElementArr are shared by all of
 * these, and Init must run before any message or update.
 */
using UnityEngine;
using System.Collections;
using GameEvent;
using System.Collections.Generic;

namespace GameLogical
{
    /**
     * 三消管理器
     */

    class CLineSmoothMgr : AppUtility.Singleton<CLineSmoothMgr>, IEvent
    {
        /// <summary>
        /// Board height. Rows are indexed from 0 at the bottom, since Init places row i at local y
        /// = i * 10.
        /// </summary>
        public const int TOTAL_COUNT_ROW = 3;
        /// <summary>
        /// Board width. A flat cell index is row * TOTAL_COUNT_COL + col, so the 30 cells run from
        /// 0 to 29, as the box placement in OnMessage uses them.
        /// </summary>
        public const int TOTAL_COUNT_COL = 10;
        public const int CAN_SMOOTH_NUM = 3;

        /// <summary>
        /// Step timer for MoveElement. It starts at 0.1 seconds, so the first fall step waits
        /// longer, and it is reset to 0.02 after every step.
        /// </summary>
        private float m_deltaTime = 0.1f;
        /// <summary>
        /// Pause in seconds between a clear and the refill. Smoothing counts it down and puts it
        /// back to 0.3 when it expires.
        /// </summary>
        private float m_smoothTime = 0.3f;

        /// <summary>
        /// Fixed layout for guide steps 200 and 10002, read row by row with row 0 first.
        /// CreateGuideElement casts each number to ElementType.
        /// </summary>
        protected int[,] m_guideListOne = new int[,] { 
            {1,4,3,4,3,3,5,5,5,3}, 
            {3,1,3,4,3,4,5,5,5,3}, 
            {3,4,1,3,3,1,3,3,3,4} 
        };

        /// <summary>
        /// Fixed layout for guide step 301, read the same way as m_guideListOne.
        /// </summary>
        protected int[,] m_guideListTwo = new int[,] { 
            {5,3,4,3,3,5,5,3,3,3 }, 
            {3,5,3,3,3,5,5,5,3,4 }, 
            {5,3,1,3,5,3,1,4,4,3 }
        };

        /// <summary>
        /// Phase of the board. Update, SelectElement, Smooth, Smoothing, Refresh, CreateElement and
        /// MoveElement each read or move it, and STOP makes Update skip all work.
        /// </summary>
        public SmoothState m_smoothState;

        /// <summary>
        /// Transform that every element and effect is parented to. Init finds "/Anchor", and
        /// SMOOTH_CREATE_NEW replaces it.
        /// </summary>
        protected Transform m_parent;
        //三消单位数组
        protected CSmoothElement[,] m_ElementArr;
        //三消单位位置数组
        protected Vector3[,] m_ElementPosArr;
        //移除的三消单位列表
        protected ArrayList m_removeList;

        /// <summary>
        /// Running totals of cleared green, blue and red elements, counted by MarkRemoveElement
        /// across every clear until SMOOTH_DESTROY zeroes them or a property setter overwrites
        /// them.
        /// </summary>
        protected int m_removeStoneGreenNum;
        protected int m_removeStoneBlueNum;
        protected int m_removeStoneRedNum;

        /// <summary>
        /// JumpNum adds one for each red, green or blue element in every clear.
        /// </summary>
        protected int m_stoneMp;//三消石碑获得的魔法值

        /// <summary>
        /// Holds bomb elements still to be expanded. Smooth refills it each round with only the
        /// bombs that round newly swept in.
        /// </summary>
        protected ArrayList m_specialList;//特殊元素为避免出现死循环无法从该列表中移去其后将拷贝在其他列表中再作转移处理

        /// <summary>
        /// Colour the current chain is locked to. NONE means the colour is not fixed yet, and it is
        /// set back to NONE after each clear or cancel.
        /// </summary>
        protected ElementType m_smoothElementType;
        /// <summary>
        /// Per-step flag in MoveElement: set true before the scan, and set back to false by any
        /// element still above its slot.
        /// </summary>
        protected bool m_isFinishMove = false;
        /// <summary>
        /// Pair of coordinates that Init and SMOOTH_DESTROY set to (-1, -1).
        /// </summary>
        protected Vector2[] m_scelectElement;

        /// <summary>
        /// Prefab cache filled by Init. CreateElement reads slots 0 to 5 as cross bomb, eight bomb,
        /// green, blue, red and box, in that order.
        /// </summary>
        protected GameObject[] m_ResourcesObjectList;

        //消除方块统计
        public int[] m_removeStatistics;
        public List<GameObject> m_arrowList;
        /// <summary>
        /// Reward IDs of box elements cleared from the board. RemoveSmoothElement appends to it,
        /// and only SMOOTH_DESTROY empties it.
        /// </summary>
        public List<int> m_rewardList;

        private Transform m_RedNum;
        private Transform m_BlueNum;
        private Transform m_GreenNum;

        /// <summary>
        /// Chain element still showing the arrow head when a clear runs, that is, the end of the
        /// drawn line.
        /// </summary>
        CSmoothElement m_lastSelectElement;

        public CLineSmoothMgr()
            : base()
        {

        }

        /// <summary>
        /// Must be called once before any message or Update. It registers for events, allocates the
        /// lists, builds slot positions, caches prefabs and finds the default parent.
        /// </summary>
        public void Init()
        {
            // Registering here lets OnMessage receive SMOOTH_CREATE_NEW, which builds the board.
            AppUtility.Singleton<EventMgr>.GetInstance().AddLinsener(this);

            m_removeList = new ArrayList();
            m_specialList = new ArrayList();
            m_scelectElement = new Vector2[2];
            m_scelectElement[0] = new Vector2(-1, -1);
            m_scelectElement[1] = new Vector2(-1, -1);
            m_arrowList = new List<GameObject>();
            m_rewardList = new List<int>();

            // One counter per element type value. RemoveSmoothElement indexes it by type value
            // minus one.
            m_removeStatistics = new int[6];

            m_ElementPosArr = new Vector3[TOTAL_COUNT_ROW, TOTAL_COUNT_COL];

            for (int i = 0; i < m_ElementPosArr.GetLength(0); i++)
            {
                for (int j = 0; j < m_ElementPosArr.GetLength(1); j++)
                {
                    // Columns are 9.4 units apart and rows 10 apart, so row 2, column 3 gets local
                    // position (28.2, 20, 0).
                    m_ElementPosArr[i, j] = new Vector3(j * 9.4f, i * 10, 0);
                }
            }

            // The order of these six loads must match the indices CreateElement reads.
            m_ResourcesObjectList = new GameObject[6];
            m_ResourcesObjectList[0] = gameGlobal.g_rescoureMgr.GetGameObjectResource("attack");
            m_ResourcesObjectList[1] = gameGlobal.g_rescoureMgr.GetGameObjectResource("boom");
            m_ResourcesObjectList[2] = gameGlobal.g_rescoureMgr.GetGameObjectResource("green");
            m_ResourcesObjectList[3] = gameGlobal.g_rescoureMgr.GetGameObjectResource("blue");
            m_ResourcesObjectList[4] = gameGlobal.g_rescoureMgr.GetGameObjectResource("red");
            m_ResourcesObjectList[5] = gameGlobal.g_rescoureMgr.GetGameObjectResource("starman");

            m_ElementArr = new CSmoothElement[TOTAL_COUNT_ROW, TOTAL_COUNT_COL];

            // NULL means no board exists yet.
            m_smoothState = SmoothState.SMOOTH_STATE_NULL;

            // Default parent until SMOOTH_CREATE_NEW supplies one.
            m_parent = GameObject.Find("/Anchor").transform;
        }

        /// <summary>
        /// Handles board messages only: building a guide board, adding a cell to the chain, tearing
        /// the board down, and turning a random cell into a reward box.
        /// </summary>
        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageModel == EventMessageModel.eEVentMessageModel_Smooth)
            {
                switch ((SmoothAction)(message.eventMessageAction))
                {
                    case SmoothAction.SMOOTH_CREATE_NEW:
                        EventMessageSmoothCreateNew message_smooth = (EventMessageSmoothCreateNew)message;

                        // The parent is taken even when no guide step matches, in which case no
                        // elements are created here.
                        m_parent = message_smooth.parent;
			
						if (NewPlayerGuide.curGuide == 200 || NewPlayerGuide.curGuide == 10002)
                        {
                            CreateGuideElement(m_guideListOne);
                            // CreateElement leaves the state at CREATING_ELEMENT. Forcing FREE
                            // skips the fall animation, because guide elements are already placed
                            // on their slots.
                            m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                            GameObject parent = m_parent.gameObject;
                            int childCount = parent.transform.childCount;
                            for (int i = 0; i < childCount; i++)
                            {
                                Transform child = parent.transform.GetChild(i);
                            }
                        }
                        else if (NewPlayerGuide.curGuide == 301)
                        {
                            CreateGuideElement(m_guideListTwo);
                            m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                            GameObject parent = m_parent.gameObject;
                            int childCount = parent.transform.childCount;
                            for (int i = 0; i < childCount; i++)
                            {
                                Transform child = parent.transform.GetChild(i);
                            }
                        }
                        break;

                    case SmoothAction.SMOOTH_ACTION_SCELECT:
                        EventMessageScelectCommand message_scelect = message as EventMessageScelectCommand;
                        // The message's column and row are passed in SelectElement's parameter
                        // order, column first.
                        SelectElement(message_scelect.col, message_scelect.row);
                        break;

                    case SmoothAction.SMOOTH_DESTROY:
                        {
                            // With no parent there is nothing to destroy, and the lists, counters
                            // and state are left as they were.
                            Transform parent1 = m_parent;
                            if (parent1 == null)
                            {
                                break;
                            }
                            // Destroy takes effect at the end of the frame, so childCount stays
                            // the same while this loop walks the children.
                            for (int i = 0; i < parent1.childCount; i++)
                            {
                                UnityEngine.Object.Destroy(parent1.GetChild(i).gameObject);
                            }

                            // Fresh lists and zeroed counters mean the next board starts with no
                            // chain, rewards or totals.
                            m_removeList = new ArrayList();
                            m_specialList = new ArrayList();
                            m_scelectElement = new Vector2[2];
                            m_scelectElement[0] = new Vector2(-1, -1);
                            m_scelectElement[1] = new Vector2(-1, -1);
                            m_removeStatistics = new int[6];
                            m_smoothState = SmoothState.SMOOTH_STATE_NULL;
                            m_arrowList.Clear();
                            m_rewardList.Clear();

                            m_removeStoneGreenNum = 0;

                            m_removeStoneBlueNum = 0;

                            m_removeStoneRedNum = 0;

                            m_stoneMp = 0;
                        }
                        break;
                    case SmoothAction.SMOOTH_CHANGE_BOX:
                        {
                            EventMessageSmoothChangeBox message_box = message as EventMessageSmoothChangeBox;
                            // Unity's integer Random.Range excludes the upper bound, so the start
                            // index is 0 to 28.
                            int index = Random.Range(0, 29);
                            CSmoothElement element = null;
                            AppUtility.Singleton<common.debug>.GetInstance().Warmming("box random:" + index);
                            // Walks forward from the random cell, skips cells that are already
                            // boxes, and converts the first other cell. If the walk passes the
                            // last cell, index 29, nothing is converted. Example: index 23 is row
                            // 2, column 3; if that cell is a box, the walk tries 24 next.
                            while (element == null)
                            {
                                if (index < TOTAL_COUNT_ROW * TOTAL_COUNT_COL)
                                {
                                    element = m_ElementArr[index / TOTAL_COUNT_COL, index % TOTAL_COUNT_COL];
                                    if (element.m_elementType == ElementType.ELEMENT_TYPE_BOX)
                                    {
                                        index++;
                                        element = null;
                                    }
                                    else
                                    {
                                        element.SetBox(message_box.rewardID);
                                        break;
                                    }

                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Per-frame driver. It finishes or cancels a chain on mouse release, then advances the
        /// clear timer and the fall animation.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (m_smoothState == SmoothState.SMOOTH_STATE_STOP)
            {
                return;
            }

            //选中消除操作结束后在范围外抬起手后处理
            if (Input.GetMouseButtonUp(0))
            {
                // A chain of three or more clears on release. Smooth runs first so that bomb
                // sweeps join m_removeList before the effects, counts and removal use it.
                if (m_removeList.Count >= 3)
                {
                    Smooth();
                    // Each listed element gets a clear effect at its position. The list stays
                    // filled until Smoothing empties it after the refill delay.
                    foreach (CSmoothElement smoothElement in m_removeList)
                    {
                        if (smoothElement != null && smoothElement.gameObject != null)
                        {
                            GameObject smoothEffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("smoothEffect");
                            smoothEffect = UnityEngine.Object.Instantiate(smoothEffect) as GameObject;
                            smoothEffect.transform.position = smoothElement.transform.position;
                            smoothEffect.transform.FindChild("creature").animation.Play("effect");
                        }
                        if (smoothElement.GetArrow() == SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW)
                        {
                            m_lastSelectElement = smoothElement;
                        }
                    }
                    // JumpNum reports totals for the expanded list, then RemoveSmoothElement
                    // destroys those same elements and nulls their slots.
                    JumpNum();
                    RemoveSmoothElement();
                    AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("gem_clear");
                    m_smoothElementType = ElementType.ELEMENT_TYPE_NONE;
                }
                else
                {
                    // A shorter chain is cancelled, but not while a clear, removal or refill is
                    // under way, so a release during those phases leaves their state alone.
                    if (m_smoothState != SmoothState.SMOOTH_STATE_REMOVING && m_smoothState != SmoothState.SMOOTH_STATE_SMOOTHING && m_smoothState != SmoothState.SMOOTH_STATE_CREATING_ELEMENT)
                    {
                        m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                        m_smoothElementType = ElementType.ELEMENT_TYPE_NONE;
                        // Resetting the arrows before emptying the lists removes the drawn line
                        // from every cell of the cancelled chain.
                        foreach (CSmoothElement smoothElement in m_removeList)
                        {
                            smoothElement.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_NONE, Quaternion.identity, Vector3.one);
                        }
                        m_removeList.Clear();
                        m_specialList.Clear();
                        // The lose sound plays only while the fight scene UI exists.
                        if (gameGlobal.g_fightSceneUI != null)
                        {
                            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("gem_lose");
                        }
                    }

                }

            }
            // Both run on every frame that is not stopped, and each acts only in its own phase.
            Smoothing();
            MoveElement();
        }

        /// <summary>
        /// Builds the whole board from a type table, row by row. Each element is placed directly on
        /// its slot, with no fall.
        /// </summary>
        private void CreateGuideElement(int[,] typeArr)
        {
            for (int i = 0; i < typeArr.GetLength(0); ++i)
            {
                for (int j = 0; j < typeArr.GetLength(1); ++j)
                {
                    CreateElement((ElementType)typeArr[i, j], i, j);
                }
            }

        }

        /// <summary>
        /// Instantiates the prefab for the type, parents it, places it on its slot, and records
        /// row, column and type on its CSmoothElement, overwriting any grid entry there. As a side
        /// effect the state becomes CREATING_ELEMENT, so callers that need another state must set
        /// it afterwards. It returns true on every path.
        /// </summary>
        protected bool CreateElement(ElementType type, int indexRow, int indexCol)
        {

            m_smoothState = SmoothState.SMOOTH_STATE_CREATING_ELEMENT;

            string createName;
            GameObject go = null;

            switch (type)
            {
                case ElementType.ELEMENT_TYPE_CROSS_BOOM:
                    createName = "attack";
                    go = m_ResourcesObjectList[0];
                    break;

                case ElementType.ELEMENT_TYPE_Eight_BOOM:
                    createName = "boom";
                    go = m_ResourcesObjectList[1];
                    break;

                case ElementType.ELEMENT_TYPE_GREEN:
                    createName = "green";
                    go = m_ResourcesObjectList[2];
                    break;

                case ElementType.ELEMENT_TYPE_BULE:
                    createName = "blue";
                    go = m_ResourcesObjectList[3];
                    break;

                case ElementType.ELEMENT_TYPE_RED:
                    createName = "red";
                    go = m_ResourcesObjectList[4];
                    break;

                case ElementType.ELEMENT_TYPE_BOX:
                    createName = "starman";
                    go = m_ResourcesObjectList[5];
                    break;

                // Sword and vegetable prefabs are not cached, so they are loaded on every call.
                case ElementType.ELEMENT_TYPE_SEVEN:
                    createName = "sword";
                    go = gameGlobal.g_rescoureMgr.GetGameObjectResource(createName);
                    break;

                case ElementType.ELEMENT_TYPE_EIGHT:
                    createName = "vegetable";
                    go = gameGlobal.g_rescoureMgr.GetGameObjectResource(createName);
                    break;

                // An unknown type logs an error and falls back to the cross bomb prefab, while the
                // element still records the requested type.
                default:
                    AppUtility.Singleton<common.debug>.GetInstance().Error("Create error type smooth stone:" + type);
                    createName = "attack";
                    go = m_ResourcesObjectList[0];
                    break;
            }


            GameObject smoothElement = UnityEngine.Object.Instantiate(go) as GameObject;
            smoothElement.name = createName;
            smoothElement.transform.parent = m_parent;

            // localPosition makes slot positions relative to m_parent.
            smoothElement.transform.localPosition = m_ElementPosArr[indexRow, indexCol];


            // The component sits on the "effect" child, so the grid stores the child, while the
            // root is what moves and is destroyed.
            CSmoothElement elementCS = smoothElement.transform.FindChild("effect").GetComponent("CSmoothElement") as CSmoothElement;
            if (elementCS == null)
            {
                Debug.Break();
            }
            elementCS.m_indexRow = indexRow;
            elementCS.m_indexCol = indexCol;
            elementCS.m_elementType = type;
            m_ElementArr[indexRow, indexCol] = elementCS;

            return true;
        }

        /// <summary>
        /// Starts, extends or shortens the current chain with the cell at (row, col), or clears it.
        /// Every call puts the state in SMOOTH.
        /// </summary>
        private void SelectElement(int col, int row)
        {
            m_smoothState = SmoothState.SMOOTH_STATE_SMOOTH;
            //未选中任何元素时
            if (m_removeList.Count == 0)
            {
                // The first cell starts the chain.
                CSmoothElement element = m_ElementArr[row, col];
                // Type values above 2 fix the chain colour. Values of 2 or less go to the special
                // list for Smooth to expand.
                if ((int)element.m_elementType > 2)
                {
                    m_smoothElementType = element.m_elementType; ;
                }
                else
                {
                    m_specialList.Add(element);
                }
                m_removeList.Add(element);
                // The arrow head marks the current end of the chain.
                element.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW, Quaternion.identity, Vector3.one);
            }
            else
            {
                CSmoothElement currentElement = m_ElementArr[row, col];

                if (m_removeList.Count > 1)
                {
                    //如果滑动的点与上个点相同则上个点退选
                    CSmoothElement FartherElement = m_removeList[m_removeList.Count - 2] as CSmoothElement;
                    // Sliding back onto the second-to-last cell undoes the last step. With chain
                    // A, B, C, entering B drops C and moves the arrow head back to B. This check
                    // comes before the closing test below, so moving back never triggers a clear.
                    if (currentElement == FartherElement)
                    {
                        CSmoothElement lastElement = m_removeList[m_removeList.Count - 1] as CSmoothElement;
                        lastElement.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_NONE, Quaternion.identity, Vector3.one);
                        FartherElement.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW, Quaternion.identity, Vector3.one);
                        m_removeList.RemoveAt(m_removeList.Count - 1);
                        m_specialList.Remove(lastElement);
                        return;
                    }
                }

                CSmoothElement preElemnet;

                preElemnet = m_removeList[m_removeList.Count - 1] as CSmoothElement;

                // Touching any earlier cell of a chain of three or more clears it at once, without
                // waiting for release. Example: with chain A, B, C, entering A clears, because A
                // is not the second-to-last cell.
                if (m_removeList.Contains(currentElement) && m_removeList.Count >= 3)
                {
                    Smooth();
                    foreach (CSmoothElement smoothElement in m_removeList)
                    {
                        GameObject smoothEffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("smoothEffect");
                        smoothEffect = UnityEngine.Object.Instantiate(smoothEffect) as GameObject;
                        smoothEffect.transform.position = smoothElement.transform.position;
                        smoothEffect.transform.FindChild("creature").animation.Play("effect");

                        if (smoothElement.GetArrow() == SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW)
                        {
                            m_lastSelectElement = smoothElement;
                        }
                    }
                    JumpNum();
                    RemoveSmoothElement();
                    AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips("gem_clear");
                    // Unlike the release path, this path empties the list right away. The next
                    // release then sees fewer than three cells and, with the state at SMOOTHING,
                    // cancels nothing.
                    m_removeList.Clear();
                    m_smoothElementType = ElementType.ELEMENT_TYPE_NONE;
                    return;


                }
                // If the chain has no colour yet, the first cell that is not a bomb or box fixes
                // it.
                if (m_smoothElementType == ElementType.ELEMENT_TYPE_NONE && currentElement.m_elementType != ElementType.ELEMENT_TYPE_CROSS_BOOM
                    && currentElement.m_elementType != ElementType.ELEMENT_TYPE_Eight_BOOM && currentElement.m_elementType != ElementType.ELEMENT_TYPE_BOX)
                {
                    m_smoothElementType = currentElement.m_elementType;

                }

                // Only cells of the chain colour, or bomb cells, are considered.
                if (currentElement.m_elementType == m_smoothElementType || currentElement.m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM
                    || currentElement.m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                {
                    // The cell must also be orthogonally adjacent to the last cell: one column
                    // away in the same row here, or one row away in the same column below.
                    // Diagonal or farther cells are ignored.
                    if ((currentElement.m_indexCol + 1) == preElemnet.m_indexCol || (currentElement.m_indexCol - 1) == preElemnet.m_indexCol)
                    {
                        if (currentElement.m_indexRow == preElemnet.m_indexRow)
                        {
                            m_removeList.Add(currentElement);

                            // A bomb differs from the chain colour, so it is queued for Smooth to
                            // expand.
                            if (currentElement.m_elementType != m_smoothElementType)
                            {
                                m_specialList.Add(currentElement);
                            }


                            Quaternion quad = Quaternion.identity;
                            Vector3 direction = Vector3.one;
                            // The previous cell gets a line segment toward the new cell, and the
                            // new cell gets the arrow head. Rotation and offset depend on whether
                            // the move goes left or right.
                            if ((currentElement.m_indexCol + 1) == preElemnet.m_indexCol)
                            {
                                quad = Quaternion.LookRotation(Vector3.back);
                                direction = new Vector3(-5, 0, -0.2f);
                            }
                            if ((currentElement.m_indexCol - 1) == preElemnet.m_indexCol)
                            {
                                quad = Quaternion.LookRotation(Vector3.forward);
                                direction = new Vector3(5, 0, -0.2f);
                            }

                            preElemnet.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW_LINE, quad, direction);
                            currentElement.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW, quad, Vector3.one);
                        }
                    }
                    if ((currentElement.m_indexRow + 1) == preElemnet.m_indexRow || (currentElement.m_indexRow - 1) == preElemnet.m_indexRow)
                    {
                        if (currentElement.m_indexCol == preElemnet.m_indexCol)
                        {
                            m_removeList.Add(currentElement);

                            if (currentElement.m_elementType != m_smoothElementType)
                            {
                                m_specialList.Add(currentElement);
                            }

                            // Vertical moves work the same way, with rotation and offset chosen by
                            // whether the move goes up or down.
                            Quaternion quad = Quaternion.identity;
                            Vector3 direction = Vector3.one;
                            if ((currentElement.m_indexRow + 1) == preElemnet.m_indexRow)
                            {


                                quad = new Quaternion(0, 0, -1, 1);
                                direction = new Vector3(0, -5, -0.2f);
                            }
                            else if ((currentElement.m_indexRow - 1) == preElemnet.m_indexRow)
                            {
                                quad = new Quaternion(0, 0, 1, 1);
                                direction = new Vector3(0, 5, -0.2f);
                            }
                            preElemnet.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW_LINE,quad,direction);
                            currentElement.SetArrow(SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW,quad,direction);
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Counts down the 0.3 second pause after a clear. When it expires, it posts
        /// EventMessageSmoothFinish, refills through Refresh and empties the chain.
        /// </summary>
        private void Smoothing()
        {
            if (m_smoothState == SmoothState.SMOOTH_STATE_SMOOTHING)
            {
                m_smoothTime -= Time.deltaTime;
                if (m_smoothTime < 0)
                {
                    // REMOVE is set first, but Refresh immediately moves the state on to
                    // CREATING_ELEMENT for MoveElement.
                    m_smoothState = SmoothState.SMOOTH_STATE_REMOVE;
                    EventMessageSmoothFinish message_finish = new EventMessageSmoothFinish();
                    AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(message_finish);
                    Refresh();
                    m_removeList.Clear();
                    m_smoothTime = 0.3f;
                }
            }
        }

        /// <summary>
        /// Counts the red, green and blue elements in m_removeList, which by now includes bomb
        /// sweeps, adds their sum to mpStone and posts the counts in an EventMessageSmoothSum.
        /// Example: three red and two blue give mpStone += 5 and a message of red 3, blue 2, green
        /// 0. Bombs and boxes add nothing.
        /// </summary>
        private void JumpNum()
        {
            CSmoothElement tempElement;
            int redStoneNum = 0;
            int blueStoneNum = 0;
            int greenStoneNum = 0;
            for (int i = 0; i < m_removeList.Count; i++)
            {
                tempElement = (CSmoothElement)m_removeList[i] as CSmoothElement;
                switch (tempElement.m_elementType)
                {
                    case ElementType.ELEMENT_TYPE_RED:
                        {
                            redStoneNum++;
                        }
                        break;

                    case ElementType.ELEMENT_TYPE_GREEN:
                        {
                            greenStoneNum++;
                        }
                        break;

                    case ElementType.ELEMENT_TYPE_BULE:
                        {
                            blueStoneNum++;
                        }
                        break;
                }
            }
            tempElement = m_lastSelectElement;
            if (redStoneNum > 0)
            {
                mpStone += redStoneNum;
            }
            if (greenStoneNum > 0)
            {
                mpStone += greenStoneNum;
            }
            if (blueStoneNum > 0)
            {
                mpStone += blueStoneNum;
            }
            EventMessageSmoothSum message_sum = new EventMessageSmoothSum();

            message_sum.red = redStoneNum;
            message_sum.blue = blueStoneNum;
            message_sum.green = greenStoneNum;
            AppUtility.Singleton<EventMgr>.GetInstance().OnEventMgr(message_sum);
        }

        /**
         * 消除计算
         */
        private void Smooth()
        {
            // Marks the clear as started, then expands m_removeList from the bombs in
            // m_specialList, one round per call.
            m_smoothState = SmoothState.SMOOTH_STATE_SMOOTHING;

            //特殊消除后相关联消除的元素存在多次判定时使用
            if (m_specialList.Count != 0)
            {
                // Bombs newly swept in this round, which become the next round's special list.
                ArrayList spEightElemList = new ArrayList();
                foreach (CSmoothElement element in m_specialList)
                {
                    // A cross bomb takes its whole row and column. At row 1, column 4 that is 10 +
                    // 3 - 1 = 12 cells, the bomb itself included.
                    if (element.m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM)
                    {
                        for (int j = 0; j < TOTAL_COUNT_COL; j++)
                        {
                            // The Contains check keeps each element in the list only once. This
                            // also ends the recursion, because only newly added bombs are queued.
                            if (!m_removeList.Contains(m_ElementArr[element.m_indexRow, j]))
                            {
                                m_removeList.Add(m_ElementArr[element.m_indexRow, j]);

                                if (m_ElementArr[element.m_indexRow, j].m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM ||
                                    m_ElementArr[element.m_indexRow, j].m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                                {
                                    spEightElemList.Add(m_ElementArr[element.m_indexRow, j]);
                                }
                            }
                        }

                        for (int i = 0; i < TOTAL_COUNT_ROW; i++)
                        {
                            if (!m_removeList.Contains(m_ElementArr[i, element.m_indexCol]))
                            {
                                m_removeList.Add(m_ElementArr[i, element.m_indexCol]);

                                if (m_ElementArr[i, element.m_indexCol].m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM ||
                                    m_ElementArr[i, element.m_indexCol].m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                                {
                                    spEightElemList.Add(m_ElementArr[i, element.m_indexCol]);
                                }
                            }
                        }
                    }

                    // An eight bomb takes itself and its eight neighbours, clipped to the board.
                    if (element.m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                    {
                        // With three rows, only row 1 is interior, together with columns 1 to 8.
                        // There all nine cells exist, so no bounds check is needed.
                        if (element.m_indexRow > 0 && element.m_indexRow < 2 && element.m_indexCol > 0 && element.m_indexCol < TOTAL_COUNT_COL - 1)
                        {
                            for (int i = -1; i < 2; i++)
                            {
                                for (int j = -1; j < 2; j++)
                                {
                                    if (!m_removeList.Contains(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]))
                                    {
                                        m_removeList.Add(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]);

                                        if (m_ElementArr[element.m_indexRow + i, element.m_indexCol + j].m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM ||
                                            m_ElementArr[element.m_indexRow + i, element.m_indexCol + j].m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                                        {
                                            spEightElemList.Add(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // On an edge, the bounds check drops cells outside the board. At row
                            // 0, column 0 only the 2 by 2 corner of 4 cells remains.
                            for (int i = -1; i < 2; i++)
                            {
                                for (int j = -1; j < 2; j++)
                                {
                                    if (element.m_indexRow + i >= 0 && element.m_indexRow + i < TOTAL_COUNT_ROW
                                        && element.m_indexCol + j >= 0 && element.m_indexCol + j < TOTAL_COUNT_COL)
                                    {
                                        if (!m_removeList.Contains(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]))
                                        {
                                            m_removeList.Add(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]);

                                            if (m_ElementArr[element.m_indexRow + i, element.m_indexCol + j].m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM ||
                                                m_ElementArr[element.m_indexRow + i, element.m_indexCol + j].m_elementType == ElementType.ELEMENT_TYPE_Eight_BOOM)
                                            {
                                                spEightElemList.Add(m_ElementArr[element.m_indexRow + i, element.m_indexCol + j]);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                    }
                }

                m_specialList.Clear();//递归重置前重置
                foreach (CSmoothElement element in spEightElemList)
                {
                    m_specialList.Add(element);
                }
                // The recursion stops at the first round whose special list is empty, that is,
                // once a round sweeps in no new bomb.
                Smooth();
            }

        }

        /// <summary>
        /// Plays bomb effects, then destroys every element in m_removeList and nulls its grid slot
        /// so Refresh sees the gaps. It also records box rewards and per-type counts.
        /// </summary>
        private void RemoveSmoothElement()
        {

            GameObject boomEffect = gameGlobal.g_rescoureMgr.GetGameObjectResource("stoneBoomEffect");
            GameObject go = null;

            // Rows and columns of cross bombs are listed once each, so a line gets one fire effect
            // even when several bombs lie on it.
            List<int> rowList = new List<int>();
            List<int> colList = new List<int>();
            foreach (CSmoothElement element in m_removeList)
            {
                if ((CSmoothElement)element == null)
                {
                    continue;
                }
                if (element.m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM)
                {
                    go = UnityEngine.Object.Instantiate(boomEffect) as GameObject;
                    // Effects use the element's root position, because the listed component sits
                    // on a child.
                    go.transform.position = element.gameObject.transform.parent.position;
                    go.transform.parent = m_parent;
                    go.transform.FindChild("creature").animation.Play("effect");

                    if (!rowList.Contains(element.m_indexRow))
                    {
                        rowList.Add(element.m_indexRow);
                    }
                    if (!colList.Contains(element.m_indexCol))
                    {
                        colList.Add(element.m_indexCol);
                    }
                }

            }

            for (int i = 0; i < rowList.Count; ++i)
            {
                boomEffect = RescourseMgr.GetInstance().GetGameObjectResource("stoneBoomFireEffect");
                go = UnityEngine.Object.Instantiate(boomEffect) as GameObject;
                // Row and column fire effects use fixed world positions set before parenting.
                // Assigning Transform.parent keeps the world position.
                go.transform.position = new Vector3(98f, rowList[i] * 9.5f, -1.2f);
                go.transform.parent = m_parent;
                go.transform.FindChild("creature").animation.Play("effect");
            }

            for (int i = 0; i < colList.Count; ++i)
            {
                boomEffect = RescourseMgr.GetInstance().GetGameObjectResource("stoneBoomFireEffectCol");
                go = UnityEngine.Object.Instantiate(boomEffect) as GameObject;
                go.transform.position = new Vector3(colList[i] * 9.4f + 34.2f, 0.5f, -1.2f);
                go.transform.parent = m_parent;
                go.transform.FindChild("creature").animation.Play("effect");
            }

            // The slot check means an element listed twice is counted and destroyed only once.
            foreach (CSmoothElement element in m_removeList)
            {
                if (m_ElementArr[element.m_indexRow, element.m_indexCol] != null)
                {
                    CSmoothElement tempElement = m_ElementArr[element.m_indexRow, element.m_indexCol];
                    MarkRemoveElement(tempElement);
                    if (tempElement.m_elementType == ElementType.ELEMENT_TYPE_BOX)
                    {
                        m_rewardList.Add(tempElement.rewardID);
                    }
                    // Type values index the statistics array from slot 0, so type value 1 lands in
                    // slot 0.
                    m_removeStatistics[(int)tempElement.m_elementType - 1]++;
                    // Destroying the root removes the whole cell, including the child that holds
                    // the component.
                    UnityEngine.Object.Destroy(tempElement.gameObject.transform.parent.gameObject);
                    m_ElementArr[element.m_indexRow, element.m_indexCol] = null;
                }
            }
        }

        /// <summary>
        /// Adds one to the running green, blue or red total. Other types are not counted.
        /// </summary>
        private void MarkRemoveElement(CSmoothElement element)
        {
            switch (element.m_elementType)
            {
                case ElementType.ELEMENT_TYPE_GREEN:
                    {
                        m_removeStoneGreenNum++;
                    }
                    break;

                case ElementType.ELEMENT_TYPE_BULE:
                    {
                        m_removeStoneBlueNum++;
                    }
                    break;

                case ElementType.ELEMENT_TYPE_RED:
                    {
                        m_removeStoneRedNum++;
                    }
                    break;
            }
        }

        /// <summary>
        /// Packs each column's surviving elements down to the lowest rows, keeping their order, and
        /// fills the rows above with new random elements. Example: if column 4 loses only row 0,
        /// its rows 1 and 2 move to rows 0 and 1, and a new element fills row 2.
        /// </summary>
        private void Refresh()
        {
            m_smoothState = SmoothState.SMOOTH_STATE_CREATE_ELEMENT;
            ArrayList storeElement = new ArrayList();
            for (int col = 0; col < TOTAL_COUNT_COL; ++col)
            {
                ArrayList tempElemList = new ArrayList();
                for (int row = 0; row < TOTAL_COUNT_ROW; ++row)
                {
                    if (m_ElementArr[row, col] != null)
                    {
                        tempElemList.Add(m_ElementArr[row, col]);
                    }
                }
                storeElement.Add(tempElemList);
            }

            for (int col = 0; col < TOTAL_COUNT_COL; col++)
            {
                for (int row = 0; row < TOTAL_COUNT_ROW; row++)
                {
                    ArrayList tempElemList = storeElement[col] as ArrayList;
                    // Survivors take rows 0 up to their count. Each gets its new index and a
                    // destination, and MoveElement slides it there.
                    if (row < tempElemList.Count)
                    {
                        m_ElementArr[row, col] = tempElemList[row] as CSmoothElement;
                        m_ElementArr[row, col].m_indexRow = row;
                        m_ElementArr[row, col].m_indexCol = col;
                        m_ElementArr[row, col].m_destPos = m_ElementPosArr[row, col];
                    }
                    else
                    {
                        // Unity's integer Random.Range gives type values 1 to 5.
                        CreateElement((ElementType)Random.Range(1, 6), row, col);
                        m_ElementArr[row, col].m_destPos = m_ElementPosArr[row, col];
                        // New elements start 6 units above their slot so that they fall in.
                        m_ElementArr[row, col].gameObject.transform.parent.localPosition = m_ElementPosArr[row, col] + Vector3.up * 2f * 3f;
                    }
                }
            }
            // Leaves the board in the phase MoveElement animates. The CREATE_ELEMENT value set
            // above lasts only while this method runs.
            m_smoothState = SmoothState.SMOOTH_STATE_CREATING_ELEMENT;
        }

        /// <summary>
        /// Animates the fall after a refill. Every 0.02 seconds, each element still above its
        /// destination moves 2 units down, and once none is left above, the state returns to FREE.
        /// </summary>
        protected void MoveElement()
        {

            if (m_smoothState == SmoothState.SMOOTH_STATE_CREATING_ELEMENT)
            {
                // The timer uses Time.deltaTime, not the deltaTime passed to Update.
                m_deltaTime -= Time.deltaTime;

                if (m_deltaTime > 0)
                {
                    return;
                }

                m_deltaTime = 0.02f;

                if (!m_isFinishMove)
                {
                    m_isFinishMove = true;
                    for (int col = 0; col < TOTAL_COUNT_COL; col++)
                    {
                        for (int row = 0; row < TOTAL_COUNT_ROW; row++)
                        {
                            Vector3 dif = m_ElementArr[row, col].m_destPos - m_ElementArr[row, col].gameObject.transform.parent.transform.localPosition;
                            // Only downward moves are needed, because Refresh never moves an
                            // element up. An element within 0.5 of its slot snaps onto it.
                            // Example: a new element 6 units up takes three steps, and one falling
                            // from row 2 to row 0 covers 20 units in ten steps.
                            if (dif.y < -0.5f)
                            {
                                m_ElementArr[row, col].gameObject.transform.parent.transform.localPosition += dif.normalized * 2;
                                m_ElementArr[row, col].m_isMoveAnimator = true;
                                m_isFinishMove = false;
                                // stoneDown1 plays once when a fall begins and stoneDown2 once on
                                // landing. The two flags keep either animation from repeating each
                                // step.
                                if (!m_ElementArr[row, col].m_isMovePreAnimator)
                                {
                                    m_ElementArr[row, col].PlayAnim("stoneDown1");
                                    m_ElementArr[row, col].m_isMovePreAnimator = true;
                                }
                            }
                            else
                            {
                                m_ElementArr[row, col].gameObject.transform.parent.transform.localPosition = m_ElementArr[row, col].m_destPos;
                                if (m_ElementArr[row, col].m_isMoveAnimator)
                                {
                                    m_ElementArr[row, col].PlayAnim("stoneDown2");
                                    m_ElementArr[row, col].m_isMoveAnimator = false;
                                    m_ElementArr[row, col].m_isMovePreAnimator = false;
                                }
                            }
                        }
                    }
                    // The state becomes FREE only after a step in which every element sat on its
                    // slot.
                    if (m_isFinishMove)
                    {
                        m_isFinishMove = false;
                        m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                    }
                }
            }
        }

        /// <summary>
        /// Running total of cleared blue elements, readable and writable from outside.
        /// </summary>
        public int buleStone
        {
            get
            {
                return m_removeStoneBlueNum;
            }
            set
            {
                m_removeStoneBlueNum = value;
            }
        }

        /// <summary>
        /// Running total of cleared green elements, readable and writable from outside.
        /// </summary>
        public int greenStone
        {
            get
            {
                return m_removeStoneGreenNum;
            }
            set
            {
                m_removeStoneGreenNum = value;
            }
        }

        /// <summary>
        /// Running total of cleared red elements, readable and writable from outside.
        /// </summary>
        public int redStone
        {
            get
            {
                return m_removeStoneRedNum;
            }
            set
            {
                m_removeStoneRedNum = value;
            }
        }

        /// <summary>
        /// Magic value gained from cleared stones. JumpNum adds to it, and SMOOTH_DESTROY zeroes
        /// it.
        /// </summary>
        public int mpStone
        {
            get
            {
                return m_stoneMp;
            }
            set
            {
                m_stoneMp = value;
            }
        }
    }
}
