/*
 * Holds one pet configuration record with profession, quality, brush and unlock settings, combat
 * ranges, and growth and skill data kept as strings. The constructor passes a non-null dictionary
 * to the inherited parseData; null leaves every field at its default.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class PetMoudleData : BassStruct
    {
        public int ID;
        public string name;
        public int resourceID;          // 宠物头像在图集中的名字 （备注：字段从之前的apkPirnt改过来的）
        public string describe;

        public int profession;
        public int quality; 
        public int isCanBrush;
        public int UnlockLevel;
        public int BrushWeight;
        public int OldID;
        public int isBind;
        public int grade;
        public int speed;               // 速度
        public int camp;                // 阵营
        public int attackArea;
        public int AttackEffectID;
        public int eyeShotArea;
        public int attackLockCount;     // 锁定目标的数量
        public int addHpSeconds;        // 自动回血时间
        public string grow;             // 成长结果
        public int FristSkill;          // FristSkill为“无技能”的宠物,还有他自己的底牌技能  

        /// <summary>
        /// This class keeps skills and grow as strings and does not split them into lists.
        /// </summary>
        public string skills;

        /// <summary>
        /// 生成宠物数据
        /// </summary>
        /// <param name="dic">宠物数据</param>
        public PetMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
