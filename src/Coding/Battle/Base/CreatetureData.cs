namespace GameLogical.GameEnitity
{

    /// <summary>
    /// 实体静态数据
    /// </summary>
    public class CreatetureData
    {
        /// <summary>
        /// 实体ID
        /// </summary>
        public int id;

        /// <summary>
        /// 实体类型 动态静态
        /// </summary>
        public EnitityType enitityType;

        /// <summary>
        /// 表现ID
        /// </summary>
        public int moudleID;


        public bool isMainRole;

    }

    public class DynamicCreatureData : CreatetureData
    {
        /// <summary>
        /// 移动速度
        /// </summary>
        public float moveSpeed;

        /// <summary>
        /// 攻击间隔
        /// </summary>
        public float attackCD = 1.2f;

        /// <summary>
        /// 当前攻击CD
        /// </summary>
        public float curAttackCD;
    }
}
