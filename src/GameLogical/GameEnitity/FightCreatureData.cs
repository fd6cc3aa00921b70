using System.Collections.Generic;
using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中生物的数据
    /// </summary>
    public class FightCreatureData : DynamicCreatureData
    {
        // 阵位(1-3出战，4以上替补)
        public int seat;

        // 宠物的服务器ID
        public string petId;

        // 技能配置ID
        public List<int> skillList = new List<int>();

        public int blood;

        public int maxBlood;

        public int attack;

        // 暴击(百分比)
        public int crit;

        // 闪避(百分比)
        public int duck;

        // 攻击范围
        public float attackArea;

        // 视野范围
        public float eyeShotArea;

        // 资源ID
        public int resourceID;

        // 掉落(怪物)
        public int rewardID;

        public Vector3 pos;
    }

    /// <summary>
    /// buff作用在生物身上的效果
    /// </summary>
    public class EffectData
    {
        // 气血上限百分比加成
        public float hpPercent;

        // 气血上限加成
        public int hpMax;

        // 技能冷却缩短(百分比)
        public float cutCoolDownTime;

        // 攻击加成(百分比)
        public float attackPercent;

        // 不能使用技能
        public bool cantSkill;

        // 不能移动和攻击(眩晕)
        public bool cantMove;
    }

    /// <summary>
    /// 子弹数据
    /// </summary>
    public class BulletData
    {
        // 发射者
        public int scrID;

        // 目标
        public int destID;

        // 飞行特效
        public int effectID;

        // 击中特效
        public int effectEndID;

        // 击中后附加的buff
        public List<int> buffID = new List<int>();

        // 各buff的几率
        public List<int> buffRate = new List<int>();

        // 出发点
        public Vector3 pos;
    }
}
