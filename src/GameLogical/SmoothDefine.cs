/*
 * Defines the shared enums for the elimination board: element kinds whose values also index the
 * resource and statistics arrays, the stages of the board's state machine, and the arrow highlight
 * an element can show.
 */
namespace GameLogical
{
    /// <summary>
    /// 消除元素类型(值1、2为特殊元素，大于2为普通宝石；与资源数组、统计数组的下标对应)
    /// </summary>
    public enum ElementType
    {
        /// <summary>
        /// Zero marks no element, so real element kinds start at 1 and index 0 of the matching
        /// arrays is not used by any of them.
        /// </summary>
        ELEMENT_TYPE_NONE = 0,
        // 十字炸弹
        ELEMENT_TYPE_CROSS_BOOM = 1,
        // 九宫格炸弹
        ELEMENT_TYPE_Eight_BOOM = 2,
        /// <summary>
        /// Values from 3 upward are ordinary gems, and 1 and 2 are the bombs, so a "greater than 2"
        /// test separates gems from specials.
        /// </summary>
        ELEMENT_TYPE_GREEN = 3,
        ELEMENT_TYPE_BULE = 4,
        ELEMENT_TYPE_RED = 5,
        // 宝箱
        ELEMENT_TYPE_BOX = 6,
        ELEMENT_TYPE_SEVEN = 7,
        ELEMENT_TYPE_EIGHT = 8,
    }

    /// <summary>
    /// 消除盘状态
    /// </summary>
    public enum SmoothState
    {
        /// <summary>
        /// NULL is 0, the default of an unset field; the states below take implicit values in
        /// order, FREE 1 through STOP 8.
        /// </summary>
        SMOOTH_STATE_NULL = 0,
        // 空闲，可以选择
        SMOOTH_STATE_FREE,
        // 正在选择(滑动)
        SMOOTH_STATE_SMOOTH,
        // 消除中
        SMOOTH_STATE_SMOOTHING,
        SMOOTH_STATE_REMOVE,
        SMOOTH_STATE_REMOVING,
        SMOOTH_STATE_CREATE_ELEMENT,
        SMOOTH_STATE_CREATING_ELEMENT,
        // 暂停
        SMOOTH_STATE_STOP,
    }

    /// <summary>
    /// 元素的箭头效果
    /// </summary>
    public enum SmoothElementEffectType
    {
        // 没有效果(恢复原图)
        SMOOTH_ELEMENT_EFFECT_NULL = 0,
        // 取消选择，与NULL相同
        SMOOTH_ELEMENT_EFFECT_NONE = SMOOTH_ELEMENT_EFFECT_NULL,
        // 当前选中
        SMOOTH_ELEMENT_EFFECT_ARROW,
        // 选中路径上的连线
        SMOOTH_ELEMENT_EFFECT_ARROW_LINE,
    }
}
