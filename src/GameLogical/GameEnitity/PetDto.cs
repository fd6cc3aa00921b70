/*
 * Two server payloads for pets. PetDto carries one pet's full detail, from stats to evolution and
 * training costs, and holds its skills and equipment as nested PetSkillDto and PetEquipmentDto
 * lists. PetSkillDto describes one skill slot. Both copy fields through the inherited parseData
 * only when given a dictionary; otherwise fields keep their defaults and the lists stay empty.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 宠物详细信息（服务器 petDto）
    /// </summary>
    public class PetDto : BassStruct
    {
        public string id;
        public int betConfigId;         //宠物配置id
        public string name;
        public int imageId;
        public int professionId;
        public int quality;
        public int starLv;
        public int lv;
        public int curExp;
        public int maxExp;
        public int seat;
        public int fightPower;
        public float growFactor;        //成长
        public int addHpSeconds;        //每秒回血

        //属性
        public int attack;
        public int hp;
        public int spell;
        public int crit;
        public int duck;
        public int ice;
        public int fire;
        public int earth;
        public int thunder;
        public int light;
        public int wind;

        //进化
        public int refineryCount;
        public int maxRefineryCount;
        public int count;               //进化需要的宠物数量
        public int requestLv;           //进化需要的宠物等级
        /// <summary>
        /// This string and the two below are kept as raw text. Nothing here splits them, so any
        /// reader must split on '#' itself.
        /// </summary>
        public string changeRequestPetId;   //进化需要的宠物配置id，#分隔
        public string consumeMaterial;  //进化需要的材料id，#分隔
        public string materialCount;    //进化需要的材料数量，#分隔
        public int nextEvolveGold;
        public int changeAttack;        //进化后增加的攻击
        public int changeHp;            //进化后增加的气血
        public int openSkill;           //进化后是否开启新技能 1开启

        //培养
        public int nextTrainGold;
        public int washAttack;
        public int washHp;
        public int washSpell;
        public int maxAttackTmp;
        public int maxHpTmp;
        public int maxSpellTmp;

        /// <summary>
        /// The nested lists start empty. Whether they get filled is up to the inherited parseData,
        /// not this constructor.
        /// </summary>
        public List<PetSkillDto> skillDtoList = new List<PetSkillDto>();
        public List<int> skillRequests = new List<int>();   //各技能开启需要的等级
        public List<PetEquipmentDto> equipmentDtoList = new List<PetEquipmentDto>();

        public PetDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 宠物技能
    /// </summary>
    public class PetSkillDto : BassStruct
    {
        public int skillConfigId;
        public int seat;
        /// <summary>
        /// This is an int flag, not a bool, so test it against 1 to see whether the slot is open.
        /// </summary>
        public int isOpen;              //开启状态 0未开启 1开启
        public int skillLvLimit;        //升级需要的等级
        public int nextSkillGold;       //升级需要的金币

        public PetSkillDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
