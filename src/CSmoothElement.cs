/*
 * A board cell component that turns press, hover and mouse-enter input into row/column selection
 * messages and switches its look between idle, selected, arrow and box states. Start wires the
 * listeners, caches the Animator and picks two sprite offsets by element type. SetArrow then uses
 * those offsets with the Animator, or spawns an arrow object next to the cell. Presses are
 * forwarded only while the shared CLineSmoothMgr state is SMOOTH_STATE_FREE, and hovers and
 * mouse-enter only while it is SMOOTH_STATE_SMOOTH. SetBox turns the cell into a box that holds a
 * reward id.
 */
using UnityEngine;

namespace GameLogical
{
    public class CSmoothElement : MonoBehaviour
    {
        /// <summary>
        /// Stays -1 until SetBox stores the id of the box's reward.
        /// </summary>
        public int rewardID = -1;

        public ElementType m_elementType;

        public int m_indexRow;

        public int m_indexCol;

        public Vector3 m_destPos;

        public GameObject effectObject;

        /// <summary>
        /// Holds the last type passed to SetArrow, which GetArrow returns.
        /// </summary>
        public SmoothElementEffectType arrowType = SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_NULL;

        public Animator m_stoneAnimator;

        // 是不是在移动中
        public bool m_isMoveAnimator = false;
        public bool m_isMovePreAnimator = false;

        /// <summary>
        /// Sprite pixel offsets for the idle and selected looks, filled in Start by element type; a
        /// type with no case there leaves both at (0,0).
        /// </summary>
        private Vector2 m_staticPox;
        private Vector2 m_selectPox;

        private void Start()
        {
            UIEventListener.Get(gameObject).onPress += SelectElement;
            UIEventListener.Get(gameObject).onHover += HoverElement;

            // SetArrow calls Play on this without the null check PlayAnim has, so Start must have
            // run and an Animator must be present before SetArrow.
            m_stoneAnimator = GetComponent<Animator>();

            // ELEMENT_TYPE_BOX and any other unlisted type get no case here.
            if (m_elementType == ElementType.ELEMENT_TYPE_RED)
            {
                m_staticPox = new Vector2(154, 78);
                m_selectPox = new Vector2(154, 2);
            }
            else if (m_elementType == ElementType.ELEMENT_TYPE_BULE)
            {
                m_staticPox = new Vector2(78, 154);
                m_selectPox = new Vector2(2, 154);
            }
            else if (m_elementType == ElementType.ELEMENT_TYPE_GREEN)
            {
                m_staticPox = new Vector2(78, 78);
                m_selectPox = new Vector2(78, 2);
            }
            else if (m_elementType == ElementType.ELEMENT_TYPE_CROSS_BOOM)
            {
                m_staticPox = new Vector2(2, 78);
                m_selectPox = new Vector2(2, 2);
            }

        }

        /// <summary>
        /// 设置箭头效果
        /// </summary>
        /// <param name="type">要设置的类型</param>
        /// <param name="rotation">箭头选择的角度</param>
        public void SetArrow(SmoothElementEffectType type, Quaternion rotation, Vector3 pos)
        {
            // The type is stored before the branches, so GetArrow reports the new value even when
            // no branch matches.
            arrowType = type;

            // Each branch first destroys any earlier effect object, so SetArrow leaves at most one
            // of its own effects at a time.
            if (type == SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_NULL)
            {
                if (effectObject != null)
                {
                    GameObject.Destroy(effectObject);
                    effectObject = null;
                }
                m_stoneAnimator.Play("emty");
                RefreshImage(m_staticPox.x, m_staticPox.y);
            }
            else if (type == SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW_LINE)
            {

                if (effectObject != null)
                {
                    GameObject.Destroy(effectObject);
                    effectObject = null;
                }

                // The arrow is parented to the cell's parent, so pos and rotation are local to
                // that parent; this branch leaves the animator and sprite unchanged.
                GameObject g = gameGlobal.g_rescoureMgr.GetGameObjectResource("arrow");
                effectObject = GameObject.Instantiate(g) as GameObject;
                effectObject.transform.parent = gameObject.transform.parent;
                effectObject.transform.localPosition = pos;
                effectObject.transform.localRotation = rotation;
            }
            else if (type == SmoothElementEffectType.SMOOTH_ELEMENT_EFFECT_ARROW)
            {
                if (effectObject != null)
                {
                    GameObject.Destroy(effectObject);
                    effectObject = null;
                }

                // ARROW shows the selected look with no extra object, where the NULL branch
                // restores the idle look.
                m_stoneAnimator.Play("stoneSelect");

                RefreshImage(m_selectPox.x, m_selectPox.y);
            }

        }

        /// <summary>
        /// Writes the offset into the cell's StaticSprite and redraws it; for example, a selected
        /// red element gets (154, 2).
        /// </summary>
        public void RefreshImage(float x, float y)
        {
            Bass2D.StaticSprite t = gameObject.GetComponent("StaticSprite") as Bass2D.StaticSprite;
            t._posPixed.x = x;
            t._posPixed.y = y;

            t.Refresh();
        }

        public void PlayAnim(string animName)
        {
            if (m_stoneAnimator != null)
                m_stoneAnimator.Play(animName);
        }   

        /// <summary>
        /// 获取自己的箭头类型
        /// </summary>
        /// <returns>箭头的类型</returns>
        public SmoothElementEffectType GetArrow()
        {
            return arrowType;
        }


        public void SetBox(int id)
        {
            // The effect has no parent and is placed at the cell's world position moved 0.1 down
            // on z, then plays "effect" on its "creature" child.
            GameObject g = gameGlobal.g_rescoureMgr.GetGameObjectResource("tihuan-55002");
            effectObject = GameObject.Instantiate(g) as GameObject;
            Vector3 pos = gameObject.transform.position;
            pos.z -= 0.1f;
            effectObject.transform.position = pos;
            effectObject.transform.FindChild("creature").animation.Play("effect");

            rewardID = id;

            // The type changes after Start, so m_staticPox and m_selectPox keep the offsets chosen
            // for the earlier type.
            m_elementType = ElementType.ELEMENT_TYPE_BOX;

            Bass2D.StaticSprite t = gameObject.GetComponent("StaticSprite") as Bass2D.StaticSprite;
            t._posPixed.x = 150;
            t._posPixed.y = 2;

            t.Refresh();
        }

        private void OnMouseEnter()
        {
            print("OnMouseEnter:row" + m_indexRow + "col" + m_indexCol + "m_smoothState" +
               CLineSmoothMgr.GetInstance().m_smoothState);

            // This uses the same filter as HoverElement: only in SMOOTH state is a selection sent
            // and the "gem_across" sound played.
            if (CLineSmoothMgr.GetInstance().m_smoothState != SmoothState.SMOOTH_STATE_SMOOTH)
                return;

            EventMessageScelectCommand message = new EventMessageScelectCommand();
            message.row = m_indexRow;
            message.col = m_indexCol;
            GameEvent.EventMgr.GetInstance().OnEventMgr(message);

            MuscClip.MusicClipMgr.GetInstance().MusicClips("gem_across");

        }

        private void OnMouseDown(GameObject ob)
        {
            print("OnMouseDown:row" + m_indexRow + "col" + m_indexCol + "m_smoothState" +
                CLineSmoothMgr.GetInstance().m_smoothState);

            if (CLineSmoothMgr.GetInstance().m_smoothState != SmoothState.SMOOTH_STATE_FREE)
                return;
            EventMessageScelectCommand message = new EventMessageScelectCommand();
            message.row = m_indexRow;
            message.col = m_indexCol;
            GameEvent.EventMgr.GetInstance().OnEventMgr(message);
        }

        /// <summary>
        /// The hover flag is ignored, so both entering and leaving a cell send its row and col
        /// while in SMOOTH state.
        /// </summary>
        private void HoverElement(GameObject ob, bool state)
        {
            if (CLineSmoothMgr.GetInstance().m_smoothState != SmoothState.SMOOTH_STATE_SMOOTH)
                return;

            EventMessageScelectCommand message = new EventMessageScelectCommand();
            message.row = m_indexRow;
            message.col = m_indexCol;
            GameEvent.EventMgr.GetInstance().OnEventMgr(message);

            MuscClip.MusicClipMgr.GetInstance().MusicClips("gem_across");
        }

        private void SelectElement(GameObject ob, bool state)
        {
            // The press flag is true on press and false on release; ignoring release means one
            // press sends one message.
            if (state == false)
                return;

            if (CLineSmoothMgr.GetInstance().m_smoothState != SmoothState.SMOOTH_STATE_FREE)
                return;
            EventMessageScelectCommand message = new EventMessageScelectCommand();
            message.row = m_indexRow;
            message.col = m_indexCol;
            GameEvent.EventMgr.GetInstance().OnEventMgr(message);
        }
    }
}
