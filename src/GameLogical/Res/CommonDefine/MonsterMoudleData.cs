/*
 * Holds one monster configuration record with combat stats, elemental attacks and three int lists.
 * The constructor creates the lists before any parsing, so they are empty rather than null when
 * the dictionary is null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class MonsterMoudleData : BassStruct
    {
        public int ID; 
        public int resourceID;

        public string name;         // 名称
        public int level;           // 等级
        public int profession;      // 职业
        public string describe;     // 描述
        public int strength;        // 战斗力
        public int attack;          // 攻击
        public int blood;           // 气血
        public int experience;      // 经验值
        public int heavy;           // 暴击
        public int dodge;           // 闪避
        public int precision;       // 精准
        public int speed;           // 速度

        public int AttackEffectID;      // 攻击类型效果ID

        public int attackArea;          // 攻击范围
        public int eyeShotArea;         // 视野范围（触发范围）

        public int ice;                 // 冰攻击
        public int fire;                // 火攻击
        public int land;                // 地攻击
        public int mine;                // 金攻击
        public int light;               // 光攻击
        public int wind;                // 风攻击

        public int talkAI;              // 说话方式
        public int camp;                // 阵营

        public List<int> beSkillList;  // 生物特性列表ID
        public List<int> skillList;    // 随机技能列表ID
        public List<int> talkList;    // 说话列表

        /// <summary>
        /// 生成怪物数据
        /// </summary>
        /// <param name="dic">怪物数据</param>
        public MonsterMoudleData(Dictionary<string, object> dic)
        {
            // The lists are created first, so a null dic still produces empty lists that callers
            // can iterate without a null check.
            beSkillList = new List<int>();
            skillList = new List<int>();
            talkList = new List<int>();
            if (dic != null)
            {
                // Parsing runs only after the lists exist, and only for a non-null dictionary.
                parseData(dic);
            }
        }
    }
}
