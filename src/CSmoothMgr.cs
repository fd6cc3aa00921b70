/*
 * Runs a match-three board of 5 rows by 6 columns of CSmoothElement pieces as a state machine
 * driven by m_smoothState. Events from EventMgr fill the board or select cells, and Update
 * advances three animations each frame: shrinking matched groups, pieces falling into place, and
 * swaps. A swap that makes no run of three is animated back. Removal destroys the matched pieces,
 * packs each column's survivors toward row 0 and drops new random pieces in from above. Match
 * checks run again once the fall ends, so chains resolve without further input. Init must run
 * before any event or Update.
 */
using UnityEngine;
using System.Collections;
using GameEvent;

namespace GameLogical
{
    /// <summary>
    /// Singleton that owns every piece on the board; m_ElementArr[row, col] and each piece's
    /// m_indexRow/m_indexCol are kept equal whenever the board is moved or refilled.
    /// </summary>
    class CSmoothMgr : AppUtility.Singleton<CSmoothMgr>, IEvent
    {
        // 总行数
        public const int TOTAL_COUNT_ROW = 5;

        // 总列数
        public const int TOTAL_COUNT_COL = 6;

        /// <summary>
        /// A run counts once the anchor cell has CAN_SMOOTH_NUM - 1 = 2 matching neighbours in one
        /// line.
        /// </summary>
        public const int CAN_SMOOTH_NUM = 3;

        // 当前状态
        public SmoothState m_smoothState;

        // 消除区域节点
        protected GameObject m_parent;

        // 所有元素
        protected CSmoothElement[,] m_ElementArr;

        // 预制每种元素的位置
        protected Vector3[,] m_ElementPosArr;

        // 要消去的列表
        protected ArrayList m_removeList;

        // 是否移动完成
        protected bool m_isFinishMove = false;

        // 选择的两个位置
        protected Vector2[] m_scelectElement;

        /// <summary>
        /// 判断是否为真正的交换
        /// </summary>
        protected bool m_isTureBack;

        /// <summary>
        /// Cached prefabs, filled in Init and read by CreateElement through fixed slot numbers.
        /// </summary>
        protected GameObject[] m_ResourcesObjectList;

        // 每个可通过消除的数量
        public int[] m_removeStatistics = null;


        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            // Registers for events so that OnMessage receives the selection and board-creation
            // messages.
            EventMgr.GetInstance().AddLinsener(this);

            m_removeList = new ArrayList();
            // Row is kept in x and column in y; -1 in x marks slot 0 as empty.
            m_scelectElement = new Vector2[2];
            m_scelectElement[0] = new Vector2(-1, -1);
            m_scelectElement[1] = new Vector2(-1, -1);

            // One counter per element type, indexed by the type's integer value minus one.
            m_removeStatistics = new int[6];

            // 初始化位置信息
            m_ElementPosArr = new Vector3[TOTAL_COUNT_ROW, TOTAL_COUNT_COL];
            for (int i = 0; i < m_ElementPosArr.GetLength(0); i++)
            {
                for (int j = 0; j < m_ElementPosArr.GetLength(1); j++)
                {
                    // Column sets x and row sets y with a spacing of 2 units, so row 0 is the
                    // lowest; cell [2, 3] sits at (6, 4, 0).
                    m_ElementPosArr[i, j] = new Vector3(j * 2, i * 2, 0);
                }
            }
            // The order of these slots must match the indexes CreateElement uses for each element
            // type.
            m_ResourcesObjectList = new GameObject[6];
            m_ResourcesObjectList[0] = gameGlobal.g_rescoureMgr.GetGameObjectResource("attack");
            m_ResourcesObjectList[1] = gameGlobal.g_rescoureMgr.GetGameObjectResource("boom");
            m_ResourcesObjectList[2] = gameGlobal.g_rescoureMgr.GetGameObjectResource("duck");
            m_ResourcesObjectList[3] = gameGlobal.g_rescoureMgr.GetGameObjectResource("fower");
            m_ResourcesObjectList[4] = gameGlobal.g_rescoureMgr.GetGameObjectResource("mushroom");

            // Slots stay null until CreateElement fills them, so the match checks, which read
            // every slot, need a full board first.
            m_ElementArr = new CSmoothElement[TOTAL_COUNT_ROW, TOTAL_COUNT_COL];

            m_smoothState = SmoothState.SMOOTH_STATE_NULL;


        }

        /// <summary>
        /// Handles only messages of the smooth model; the action field is cast to SmoothAction to
        /// choose a case.
        /// </summary>
        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageModel == EventMessageModel.eEVentMessageModel_Smooth)
            {
                switch ((SmoothAction)message.eventMessageAction)
                {
                    case SmoothAction.SMOOTH_ACTION_SCELECT:
                        {
                            EventMessageScelectCommand Message = message as EventMessageScelectCommand;
                            // First click of a pair is only stored.
                            if (m_scelectElement[0].x == -1)
                            {
                                m_scelectElement[0].x = Message.row;
                                m_scelectElement[0].y = Message.col;
                            }
                            else if (m_scelectElement[0].x == Message.row - 1 || m_scelectElement[0].x == Message.row + 1
                              || m_scelectElement[0].y == Message.col - 1 || m_scelectElement[0].y == Message.col + 1)
                            {
                                // Together with the test above, this accepts only orthogonal
                                // neighbours: from (2,3), a click on (1,3) or (2,4) swaps, while
                                // (1,4) or (2,3) itself fails a test and becomes the new first
                                // selection.
                                if (m_scelectElement[0].x == Message.row || m_scelectElement[0].y == Message.col)
                                {
                                    m_scelectElement[1].x = Message.row;
                                    m_scelectElement[1].y = Message.col;
                                    m_isTureBack = false;
                                    ChangeElement(m_scelectElement[0], m_scelectElement[1]);
                                }
                                else
                                {
                                    // A diagonal neighbour replaces the first selection instead of
                                    // swapping.
                                    m_scelectElement[0].x = Message.row;
                                    m_scelectElement[0].y = Message.col;
                                }
                            }
                            else
                            {
                                // A distant cell, or the same cell again, restarts the selection
                                // there.
                                m_scelectElement[0].x = Message.row;
                                m_scelectElement[0].y = Message.col;
                            }
                            break;
                        }
                    // 重新生成
                    case SmoothAction.SMOOTH_CREATE_NEW:
                        {
                            // 生成square元素
                            for (int i = 0; i < m_ElementArr.GetLength(0); i++)
                            {
                                for (int j = 0; j < m_ElementArr.GetLength(1); j++)
                                {
                                    // Random.Range with int arguments excludes the upper bound, so
                                    // types 1 to 5 are drawn.
                                    CreateElement((ElementType)Random.Range(1, 6), i, j);
                                }
                            }

                            // CreateElement leaves the state at CREATING_ELEMENT, and SmoothAll
                            // does nothing unless the state is FREE, so it must be reset here
                            // first.
                            m_smoothState = SmoothState.SMOOTH_STATE_FREE;

                            // 检测一轮先
                            SmoothAll();
                            break;
                        }
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// All three steps run every frame, and each acts only when m_smoothState is in its own
        /// phase.
        /// </summary>
        public void Update()
        {
            PlaySmoothing();
            MoveElement();
            PlayChange();
        }


        // 创建square元素
        protected bool CreateElement(ElementType type, int indexRow, int indexCol)
        {
            // Each call sets this state; callers that need another phase set it again after
            // creating pieces.
            m_smoothState = SmoothState.SMOOTH_STATE_CREATING_ELEMENT;

            // A leading slash makes Find look only for a root object named Anchor, which becomes
            // the parent of every piece.
            m_parent = GameObject.Find("/Anchor");

            string name;
            GameObject element = null;
            // Picks the prefab and the object name for the requested type.
            switch (type)
            {
                case ElementType.ELEMENT_TYPE_CROSS_BOOM:
                    {
                        name = "attack";
                        element = m_ResourcesObjectList[0];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_Eight_BOOM:
                    {
                        name = "boom";
                        element = m_ResourcesObjectList[1];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_GREEN:
                    {
                        name = "duck";
                        element = m_ResourcesObjectList[2];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_BULE:
                    {
                        name = "fower";
                        element = m_ResourcesObjectList[3];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_RED:
                    {
                        name = "mushroom";
                        element = m_ResourcesObjectList[4];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_BOX:
                    {
                        name = "starman";
                        element = m_ResourcesObjectList[5];
                        break;
                    }
                case ElementType.ELEMENT_TYPE_SEVEN:
                    {
                        name = "sword";
                        // These two types are loaded from the resource manager on each call
                        // instead of from the cache.
                        element = gameGlobal.g_rescoureMgr.GetGameObjectResource(name);
                        break;
                    }
                case ElementType.ELEMENT_TYPE_EIGHT:
                    {
                        name = "vegetable";
                        element = gameGlobal.g_rescoureMgr.GetGameObjectResource(name);
                        break;
                    }
                // Any other type value falls back to the first cached prefab and the name
                // "attack".
                default:
                    {
                        name = "attack";
                        element = m_ResourcesObjectList[0];
                        break;
                    }
            }

            // Positions are local to Anchor, so the board moves with that object.
            GameObject ob = GameObject.Instantiate(element) as GameObject;
            ob.name = name;
            ob.transform.parent = m_parent.transform;
            ob.transform.localPosition = m_ElementPosArr[indexRow, indexCol];

            // The piece's script is looked up by type name and must be on the prefab.
            CSmoothElement element1 = ob.GetComponent("CSmoothElement") as CSmoothElement;
            if (element1 == null)
            {
                // Debug.Break pauses the editor so a prefab missing the script can be inspected.
                Debug.Break();
            }
            element1.m_indexRow = indexRow;
            element1.m_indexCol = indexCol;
            element1.m_elementType = (ElementType)type;


            // The new piece overwrites the slot without destroying any piece already there.
            m_ElementArr[indexRow, indexCol] = element1;
            return true;
        }

        /// <summary>
        /// 判定是否可以消除
        /// </summary>
        protected void SmoothAll()
        {
            // Matching only starts from the idle state, so it cannot interrupt a swap or a fall.
            if (m_smoothState != SmoothState.SMOOTH_STATE_FREE)
                return;

            // Groups found are appended to m_removeList, which PlaySmoothing then animates.
            AccountSmoothAll();

            if (m_removeList.Count != 0)
                m_smoothState = SmoothState.SMOOTH_STATE_REMOVING;

        }

        /// <summary>
        /// 放消除动画
        /// </summary>
        protected void PlaySmoothing()
        {
            // Groups shrink together; the first element of each group sets the scale that all of
            // its members get.
            if (m_smoothState == SmoothState.SMOOTH_STATE_REMOVING)
            {
                // 消除完成
                if (m_removeList.Count == 0)
                {
                    m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                    return;
                }

                // m_removeList holds ArrayLists of pieces, and each list is one group.
                foreach (ArrayList temp in m_removeList)
                {
                    CSmoothElement element = temp[0] as CSmoothElement;
                    // Scale falls by 5 units per second, so a scale of 1 reaches zero after 0.2
                    // seconds.
                    Vector3 scale = element.gameObject.transform.localScale - Vector3.one * 5 * Time.deltaTime;
                    if (scale.x > 0)
                    {
                        foreach (CSmoothElement ee in temp)
                        {
                            ee.gameObject.transform.localScale = scale;
                        }
                    }
                    else
                    {
                        // Every group is removed at once when the first one vanishes; the break
                        // matters because RemoveSmoothElement clears m_removeList, and an
                        // ArrayList enumerator throws once its list is changed.
                        RemoveSmoothElement();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 删除动画完成的节点
        /// </summary>
        protected void RemoveSmoothElement()
        {
            // Marks the removal phase while pieces are destroyed and the board is refilled.
            m_smoothState = SmoothState.SMOOTH_STATE_REMOVE;

            foreach (ArrayList temp in m_removeList)
            {
                foreach (CSmoothElement ee in temp)
                {
                    // Groups can overlap, as with a piece in both a row and a column run, so the
                    // null check makes each cell get destroyed and counted once.
                    if (m_ElementArr[ee.m_indexRow, ee.m_indexCol] != null)
                    {
                        CSmoothElement e = m_ElementArr[ee.m_indexRow, ee.m_indexCol];

                        // For example, a type with value 3 adds to m_removeStatistics[2].
                        m_removeStatistics[((int)e.m_elementType - 1)] += 1;//记入统计信息

                        GameObject.Destroy(e.gameObject);
                        m_ElementArr[ee.m_indexRow, ee.m_indexCol] = null;
                    }
                }
            }

            // 重新整理元素
            Refresh();

            // Cleared last, after Refresh has rebuilt the board, so the next search starts empty.
            m_removeList.Clear();
        }

        // 计算能几个一起消除这四个方面来看
        protected void AccountSmoothAll()
        {
            // Scans every cell as an anchor and looks only toward higher column and row indexes,
            // so each run is found from its lower end; every slot must be filled.
            for (int i = 0; i < m_ElementArr.GetLength(0); i++)
            {
                for (int j = 0; j < m_ElementArr.GetLength(1); j++)
                {
                    // For each anchor, temp collects the anchor followed by any long enough run to
                    // its right and any long enough run at higher row indexes.
                    ElementType type = m_ElementArr[i, j].m_elementType;

                    ArrayList temp = new ArrayList();
                    temp.Add(m_ElementArr[i, j]);

                    int count = 0;

                    // 向右
                    for (int k = j + 1; k < TOTAL_COUNT_COL; k++)
                    {
                        if (type == m_ElementArr[i, k].m_elementType)
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Two or more matching cells after the anchor make a run of three; a row of A
                    // A A A B B gives a group of 4 from column 0 and a group of 3 from column 1.
                    if (count >= 2)
                    {
                        for (int k = 1; k <= count; k++)
                        {
                            temp.Add(m_ElementArr[i, j + k]);
                        }
                    }


                    count = 0;

                    // 下
                    for (int k = i + 1; k < TOTAL_COUNT_ROW; k++)
                    {
                        if (type == m_ElementArr[k, j].m_elementType)
                        {
                            count++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Rows are checked like columns; a group is kept if either direction added
                    // cells, because the anchor alone gives a count of 1.
                    if (count >= 2)
                    {
                        for (int k = 1; k <= count; k++)
                        {
                            temp.Add(m_ElementArr[i + k, j]);
                        }
                    }

                    if (temp.Count >= 3)
                        m_removeList.Add(temp);
                }
            }
        }

        /// <summary>
        /// 消除后重新生成
        /// </summary>
        protected void Refresh()
        {
            // Refills the board in two passes, first packing each column and then creating pieces
            // for the gaps.
            m_smoothState = SmoothState.SMOOTH_STATE_CREATE_ELEMENT;

            ArrayList lists = new ArrayList();
            // Collects each column's surviving pieces from row 0 upward, keeping their order.
            for (int j = 0; j < TOTAL_COUNT_COL; j++)
            {
                ArrayList templist = new ArrayList();
                for (int i = 0; i < 5; i++)
                {
                    if (m_ElementArr[i, j] != null)
                    {
                        templist.Add(m_ElementArr[i, j]);
                    }

                }
                lists.Add(templist);
            }

            // Survivors move down to the lowest rows; for example, with rows 1 and 3 of a column
            // emptied, the pieces from rows 0, 2 and 4 take rows 0, 1 and 2.
            for (int j = 0; j < TOTAL_COUNT_COL; j++)
            {
                for (int i = 0; i < TOTAL_COUNT_ROW; i++)
                {
                    ArrayList tempList = lists[j] as ArrayList;
                    // 保留已有的元素
                    if (i < tempList.Count)
                    {
                        // Only the target position changes here; MoveElement slides the piece
                        // there over later frames.
                        m_ElementArr[i, j] = tempList[i] as CSmoothElement;
                        m_ElementArr[i, j].m_indexRow = i;
                        m_ElementArr[i, j].m_indexCol = j;
                        m_ElementArr[i, j].m_destPos = m_ElementPosArr[i, j];
                    }
                    // 创建新的元素
                    else
                    {
                        // New pieces fill the top rows of each column with a random type from 1 to
                        // 5.
                        CreateElement((ElementType)Random.Range(1, 6), i, j);
                        m_ElementArr[i, j].m_destPos = m_ElementPosArr[i, j];
                        // They start 6 units above their cell, so a new piece in row 4 drops from
                        // y 14 to y 8.
                        m_ElementArr[i, j].gameObject.transform.localPosition =
                            m_ElementPosArr[i, j] + Vector3.up * 2f * 3f;
                    }
                }
            }

            // Set after the loop because CreateElement and this method's earlier assignment leave
            // other states; MoveElement acts only on this one.
            m_smoothState = SmoothState.SMOOTH_STATE_CREATING_ELEMENT;

        }

        /// <summary>
        /// 移动状态
        /// </summary>
        protected void MoveElement()
        {
            // Moves pieces toward m_destPos only during the fall phase.
            if (m_smoothState == SmoothState.SMOOTH_STATE_CREATING_ELEMENT && m_isFinishMove == false)
            {
                // The flag starts true for this frame, and any piece still in motion sets it false
                // again.
                m_isFinishMove = true;
                for (int j = 0; j < TOTAL_COUNT_COL; j++)
                {
                    for (int i = 0; i < TOTAL_COUNT_ROW; i++)
                    {
                        Vector3 temp = m_ElementArr[i, j].m_destPos - m_ElementArr[i, j].transform.localPosition;
                        // A squared distance of 0.1 is about 0.32 units; closer pieces snap to
                        // their cell, while others move 8 units per second, so a 6 unit drop takes
                        // 0.75 seconds.
                        if (temp.sqrMagnitude > 0.1f)
                        {
                            m_ElementArr[i, j].gameObject.transform.localPosition += temp.normalized * 8f * Time.deltaTime;
                            m_isFinishMove = false;
                        }
                        else
                        {
                            m_ElementArr[i, j].gameObject.transform.localPosition = m_ElementArr[i, j].m_destPos;
                        }
                    }
                }
                // When every piece has arrived, the flag is reset for the next fall, and the board
                // goes idle and is checked again so that new runs cascade.
                if (m_isFinishMove == true)
                {
                    m_isFinishMove = false;
                    m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                    SmoothAll();
                }
            }
        }

        /// <summary>
        /// 交换元素
        /// </summary>
        /// <param name="scr"></param>
        /// <param name="dest"></param>
        protected void ChangeElement(Vector2 scr, Vector2 dest)
        {
            // Swaps the two pieces in the array and their stored indexes, and sets each target to
            // the other's cell position.
            m_smoothState = SmoothState.SMOOTH_STATE_SMOOTH;

            CSmoothElement element1 = m_ElementArr[(int)scr.x, (int)scr.y];
            CSmoothElement element2 = m_ElementArr[(int)dest.x, (int)dest.y];

            element2.m_indexRow = (int)scr.x;
            element2.m_indexCol = (int)scr.y;
            element2.m_destPos = m_ElementPosArr[(int)scr.x, (int)scr.y];
            m_ElementArr[(int)scr.x, (int)scr.y] = element2;

            element1.m_indexRow = (int)dest.x;
            element1.m_indexCol = (int)dest.y;
            element1.m_destPos = m_ElementPosArr[(int)dest.x, (int)dest.y];
            m_ElementArr[(int)dest.x, (int)dest.y] = element1;

            // Pieces still sit at their old positions; PlayChange animates them in the SMOOTHING
            // state and calls AccountChange when they arrive.
            m_smoothState = SmoothState.SMOOTH_STATE_SMOOTHING;


        }

        /// <summary>
        /// 计算是否为真正的交换
        /// </summary>
        protected void AccountChange()
        {

            // m_isTureBack is true when this swap was the automatic swap back, which ends the move
            // and clears the selection.
            if (m_isTureBack)
            {
                m_smoothState = SmoothState.SMOOTH_STATE_FREE;
                m_scelectElement[0].x = -1;
                m_scelectElement[0].y = -1;
                m_scelectElement[1].x = -1;
                m_scelectElement[1].y = -1;
            }
            else
            {
                // Only runs through the two swapped cells are checked, not the whole board.
                m_smoothState = SmoothState.SMOOTH_STATE_SMOOTH;
                AccountSmoothIndex((int)m_scelectElement[0].x, (int)m_scelectElement[0].y);
                AccountSmoothIndex((int)m_scelectElement[1].x, (int)m_scelectElement[1].y);

                // A match hands the groups to PlaySmoothing and clears the selection.
                if (m_removeList.Count != 0)
                {
                    m_smoothState = SmoothState.SMOOTH_STATE_REMOVING;
                    m_scelectElement[0].x = -1;
                    m_scelectElement[0].y = -1;
                    m_scelectElement[1].x = -1;
                    m_scelectElement[1].y = -1;
                }
                else
                {
                    // No match: the swap is reversed, with m_isTureBack set so that the next
                    // AccountChange ends the move instead of checking again.
                    Vector2 temp = m_scelectElement[0];
                    m_scelectElement[0] = m_scelectElement[1];
                    m_scelectElement[1] = temp;
                    m_isTureBack = true;
                    ChangeElement(m_scelectElement[0], m_scelectElement[1]);
                }
            }
        }

        /// <summary>
        /// Builds the row run and the column run through one cell and appends each run of three or
        /// more to m_removeList.
        /// </summary>
        protected void AccountSmoothIndex(int row, int col)
        {
            ArrayList templist = new ArrayList();
            CSmoothElement target = m_ElementArr[row, col];
            templist.Add(target);
            int index = -1;
            bool isLeft = true;

            int count = 0;
            // Walks left from col - 1 while types match, then right from col + 1; for the row B A
            // [A] A B with col 2 it adds columns 1 and 3, so count is 2 and the run is kept.
            for (int i = 0; i < TOTAL_COUNT_COL; i++)
            {
                if (isLeft)
                {
                    if (col + index >= 0)
                    {
                        if (target.m_elementType == m_ElementArr[row, col + index].m_elementType)
                        {
                            templist.Add(m_ElementArr[row, col + index]);
                            count++;
                            index--;
                        }
                        else
                        {
                            isLeft = false;
                            index = 1;
                        }
                    }
                    else
                    {
                        // When the left walk passes column 0, the first step to the right is taken
                        // in the same pass.
                        isLeft = false;
                        index = 1;
                        if (col + index < TOTAL_COUNT_COL)
                        {
                            if (target.m_elementType == m_ElementArr[row, col + index].m_elementType)
                            {
                                templist.Add(m_ElementArr[row, col + index]);
                                count++;
                                index++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // The right walk stops at the first mismatch; past the last column it does
                    // nothing for the rest of the loop.
                    if (col + index < TOTAL_COUNT_COL)
                    {
                        if (target.m_elementType == m_ElementArr[row, col + index].m_elementType)
                        {
                            templist.Add(m_ElementArr[row, col + index]);
                            count++;
                            index++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            // count holds only the neighbours, so 2 means a line of three including the target.
            if (count >= CAN_SMOOTH_NUM - 1)
            {
                m_removeList.Add(templist);
            }

            // Repeats the same walk along the column, where left means lower row indexes.
            ArrayList templist2 = new ArrayList();
            count = 0;
            index = -1;
            isLeft = true;
            templist2.Add(target);
            for (int i = 0; i < TOTAL_COUNT_ROW; i++)
            {
                if (isLeft)
                {
                    if (row + index >= 0)
                    {
                        if (target.m_elementType == m_ElementArr[row + index, col].m_elementType)
                        {
                            templist2.Add(m_ElementArr[row + index, col]);
                            count++;
                            index--;
                        }
                        else
                        {
                            isLeft = false;
                            index = 1;
                        }
                    }
                    else
                    {
                        isLeft = false;
                        index = 1;
                        if (row + index < TOTAL_COUNT_ROW)
                        {
                            if (target.m_elementType == m_ElementArr[row + index, col].m_elementType)
                            {
                                templist2.Add(m_ElementArr[row + index, col]);
                                count++;
                                index++;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (row + index < TOTAL_COUNT_ROW)
                    {
                        if (target.m_elementType == m_ElementArr[row + index, col].m_elementType)
                        {
                            templist2.Add(m_ElementArr[row + index, col]);
                            count++;
                            index++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }

            if (count >= CAN_SMOOTH_NUM - 1)
            {
                m_removeList.Add(templist2);
            }
        }


        /// <summary>
        /// Slides both swapped pieces toward their targets at 8 units per second, so a swap of 2
        /// units takes a quarter of a second.
        /// </summary>
        protected void PlayChange()
        {
            if (m_smoothState == SmoothState.SMOOTH_STATE_SMOOTHING)
            {
                CSmoothElement element1 = m_ElementArr[(int)m_scelectElement[0].x, (int)m_scelectElement[0].y];
                CSmoothElement element2 = m_ElementArr[(int)m_scelectElement[1].x, (int)m_scelectElement[1].y];

                // 位置不对
                if (((Vector2)(element1.gameObject.transform.localPosition - element1.m_destPos)).sqrMagnitude > 0.1f)
                {
                    // Only element1's distance is tested, with z dropped by the Vector2 cast;
                    // swapped neighbours move the same distance in opposite directions, so both
                    // arrive together.
                    Vector3 temp = element1.m_destPos - element1.gameObject.transform.localPosition;
                    Vector3 temp2 = element2.m_destPos - element2.transform.localPosition;

                    element1.gameObject.transform.localPosition += temp.normalized * Time.deltaTime * 8f;
                    element2.gameObject.transform.localPosition += temp2.normalized * Time.deltaTime * 8f;
                }
                else
                {
                    // Both pieces snap exactly to their cells before AccountChange decides whether
                    // the swap stands.
                    element1.gameObject.transform.localPosition = element1.m_destPos;
                    element2.gameObject.transform.localPosition = element2.m_destPos;
                    AccountChange();
                }
            }
        }
    }
}
