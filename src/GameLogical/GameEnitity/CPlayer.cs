namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 主角：记录当前选中的技能
    /// </summary>
    public class CPlayer : CCreature
    {
        // 当前选中的技能，-1 没有选中
        public int m_curSelectSkillIndex = -1;

        // 主角的状态
        public PlayerStateType playerState;

        // 主角上场后的状态机，未上场时为空
        public object m_stateMachine;
    }
}
