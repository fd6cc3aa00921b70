/*
 * Holds one skill configuration record with targeting, range, cooldown, element and usage-limit
 * fields. It also keeps lists of effect ids, buffs and buff rates.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class SkillMoudleData : BassStruct
    {
        public int id;
        public int level;
        public string name;

        public int imageID; 

        public List<int> effectID; 

        public string describe; 
        public int strength;    
        public int limitLevel;  
        public int useObject;   // 选择对象策略类型

        public int range;       // 范围
        public int coolDown;    // 冷却时间

        public int angerHero;   // 头像名（备注：字段从之前的angerValues改过来的）
        public int isBullet;    // 是否有子弹效果
        public int activateType;    // 触发语句
        public int element;     // 状态类型,冰 火 土 木 光 风
        public int environment; // 使用环境

        public int activateLimitType;   // 限制使用条件
        public int activateLimitVaule;  // 使用条件数值(pveBattle，pvpBattle，pvpStage，pveStage)

        public List<int> buffer;     // 技能附带BUFF列表
        public List<int> buffRate;  // 技能附带BUFF几率列表
        public int skillType;
        public int fightPoint;
        /// <summary>
        /// 生成技能数据
        /// </summary>
        /// <param name="dic">技能数据</param>
        public SkillMoudleData(Dictionary<string, object> dic)
        {
            // The three lists are created before parsing, so a null dictionary still leaves them
            // empty and iterable. Parsing only happens when a dictionary is supplied.
            effectID = new List<int>();
            buffer = new List<int>();
            buffRate = new List<int>();
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
