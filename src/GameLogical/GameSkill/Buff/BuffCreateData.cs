/*
 * Describes buff requests handed to CBuffMgr.CreateBuff: the three classes share parallel lists of
 * buff table IDs and chances plus a source creature, and differ in how targets are given, one
 * target ID for single and a list of creatures for range and all.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical.GameEnitity;

namespace GameLogical.GameSkill.Buff
{
    /// <summary>
    /// buff作用范围
    /// </summary>
    public enum BuffRangeType
    {
        // 单体
        BUFF_RANGE_SINGLE = 0,
        // 圆形范围
        BUFF_RANGE_CIRCLE,
        // 全体
        BUFF_RANGE_ALL,
    }

    /// <summary>
    /// buff效果类型(buff表的type)，数值取buff表argument的第一个数
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// No case in CBuff's Tick or Apply handles this value, so a buff of this type changes
        /// nothing.
        /// </summary>
        BUFF_TYPE_NULL = 0,
        // 持续伤害(每次的伤害)
        BUFF_TYPE_HURT = 1,
        // 冰冻：不能移动和攻击
        BUFF_TYPE_DIZZY = 2,
        // 持续回血(每次回的血)
        BUFF_TYPE_ADD_BLOOD = 3,
        // 攻击百分比
        BUFF_TYPE_ATTACK_PERCENT = 4,
        // 气血上限百分比
        BUFF_TYPE_HP_PERCENT = 5,
        // 气血上限
        BUFF_TYPE_HP_MAX = 6,
        // 技能冷却缩短百分比
        BUFF_TYPE_CUT_COOL_DOWN = 7,
        // 封技能
        BUFF_TYPE_CANT_SKILL = 8,
    }

    /// <summary>
    /// 单体buff
    /// </summary>
    public class SingleBuffCreateData
    {
        public List<int> buffModuleID = new List<int>();
        /// <summary>
        /// Percent chance for the buff at the same index of buffModuleID; a buff past the end of
        /// this list gets no roll and is always tried.
        /// </summary>
        public List<int> buffRate = new List<int>();
        public int srcCreatureID;
        public int destCreatureID;
        public BuffRangeType rangeType;
    }

    /// <summary>
    /// 范围buff
    /// </summary>
    public class RangeBuffCreateData
    {
        public List<int> buffModuleID = new List<int>();
        public List<int> buffRate = new List<int>();
        public int srcCreatureID;
        /// <summary>
        /// CBuffMgr adds the buffs to each creature here, looked up by its ID.
        /// </summary>
        public List<CCreature> destCreatures = new List<CCreature>();
        public Vector3 destPos;
        public BuffRangeType rangeType;
    }

    /// <summary>
    /// 全体buff
    /// </summary>
    public class AllBuffCreatureData
    {
        public List<int> buffModuleID = new List<int>();
        public List<int> buffRate = new List<int>();
        public int srcCreatureID;
        public List<CCreature> destCreatures = new List<CCreature>();
        public BuffRangeType rangeType;
    }
}
