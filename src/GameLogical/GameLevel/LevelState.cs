/*
 * Runs one level state at a time: LevelStateMachine holds the current LevelState, calls Exit on
 * the old state and Enter on the new one when switching, and passes each Update on to Execute.
 */
namespace GameLogical.GameLevel
{
    /// <summary>
    /// 关卡状态
    /// </summary>
    public class LevelState
    {
        public virtual void Enter()
        {
        }

        public virtual void Execute(float deltaTime)
        {
        }

        public virtual void Exit()
        {
        }
    }

    /// <summary>
    /// 关卡状态机
    /// </summary>
    public class LevelStateMachine
    {
        public LevelState m_curState;

        public void ChangeState(LevelState state)
        {
            if (m_curState != null)
            {
                m_curState.Exit();
            }
            // Passing null clears the machine, and Update then does nothing until another state is
            // set.
            m_curState = state;
            if (m_curState != null)
            {
                m_curState.Enter();
            }
        }

        public void Update(float deltaTime)
        {
            if (m_curState != null)
            {
                m_curState.Execute(deltaTime);
            }
        }
    }
}
