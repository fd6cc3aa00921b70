/*
 * Central registry of battle skills keyed by instance ID. CreateSkill builds a pet or monster
 * skill from its table row. OnMessage, registered with EventMgr in Init, clears cooldowns when
 * timed freeze messages fire, creates range buffs, tracks the auto-battle switch and fires
 * player-dragged big skills. While auto-battle is on, Update fires every ready pet skill, and
 * RemoveCarrySkill drops the skills of a removed creature.
 */
using System.Collections.Generic;
using common;
using GameEvent;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Buff;

namespace GameLogical.GameSkill.Skill
{
    /// <summary>
    /// 技能管理：创建技能，处理冷却、大招释放、延时buff，自动战斗时替宠物放技能
    /// </summary>
    public class SkillMgr : AppUtility.Singleton<SkillMgr>, IEvent
    {
        protected Dictionary<int, CSkillBass> m_skillDic = new Dictionary<int, CSkillBass>();

        /// <summary>
        /// Starts at 1 and is not reset by DestroyAll, so a cooldown message left over from an
        /// earlier battle finds no skill rather than unfreezing a new one.
        /// </summary>
        protected int m_nextId = 1;

        // 自动战斗
        protected bool m_autoSkill;

        public void Init()
        {
            AppUtility.Singleton<EventMgr>.GetInstance().AddLinsener(this);
            // Old skills are cleared, but m_autoSkill keeps its value until the next
            // autoSkillChange message.
            DestroyAll();
        }

        /// <summary>
        /// 创建技能，返回技能ID
        /// </summary>
        public int CreateSkill(SkillType type, int moudleID, int carryID)
        {
            CSkillBass skill;
            // Any type other than SKILL_TYPE_PET becomes a monster skill.
            if (type == SkillType.SKILL_TYPE_PET)
            {
                skill = new CPetSkill();
            }
            else
            {
                skill = new CMonsterSkill();
            }
            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(moudleID, CsvType.CSV_TYPE_SKILL);

            SkillData data = new SkillData();
            data.id = m_nextId++;
            data.moudleID = moudleID;
            data.carryID = carryID;
            // 技能表的range: 1单体 2范围 3全体
            data.isRange = moudleData.range != 1;
            // Example: range 1 gives a single skill with radius 20; range 2 or 3 gives a range
            // skill with radius 30.
            data.range = data.isRange ? CSkillBass.AREA_RANGE : CSkillBass.SINGLE_RANGE;
            skill.m_data = data;

            // m_nextId only grows, so Add does not meet a duplicate key.
            m_skillDic.Add(data.id, skill);
            return data.id;
        }

        public CSkillBass GetSkill(int id)
        {
            CSkillBass skill;
            if (m_skillDic.TryGetValue(id, out skill))
            {
                return skill;
            }
            return null;
        }

        /// <summary>
        /// 生物移除时去掉它带的技能
        /// </summary>
        public void RemoveCarrySkill(int carryID)
        {
            List<int> removeList = new List<int>();
            // IDs are collected first because removing from the dictionary while enumerating its
            // values would throw.
            foreach (CSkillBass skill in m_skillDic.Values)
            {
                if (skill.m_data.carryID == carryID)
                {
                    removeList.Add(skill.m_data.id);
                }
            }
            for (int i = 0; i < removeList.Count; i++)
            {
                m_skillDic.Remove(removeList[i]);
            }
        }

        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageModel == EventMessageModel.eEventMessageModel_Skill)
            {
                switch ((SkillMessageAction)message.eventMessageAction)
                {
                    case SkillMessageAction.freezeTimeOut:
                        {
                            CSkillBass skill = GetSkill(((EventMessageFreezeTimeOut)message).skillID);
                            if (skill != null)
                            {
                                // The flag is cleared before the skill's own handler runs, so the
                                // skill already sees itself as ready.
                                skill.isFreezed = false;
                                skill.OnMessage(message);
                            }
                            break;
                        }
                    case SkillMessageAction.skillBuff:
                        {
                            // The message's RangeBuffCreateData goes straight to CBuffMgr, which
                            // rolls the buffs on each listed creature.
                            AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(((EventMessageSkillBuff)message).rangeBuffCreatureData);
                            break;
                        }
                }
            }
            else if (message.eventMessageModel == EventMessageModel.eEventMessageModel_Level
                && message.eventMessageAction == (int)LevelMessageAction.autoSkillChange)
            {
                // The new value is read from GameDataCenter.
                m_autoSkill = AppUtility.Singleton<GameDataCenter>.GetInstance().autoSkill;
            }
            else if (message.eventMessageModel == EventMessageModel.eEventMessageModel_Enitity
                && message.eventMessageAction == (int)EnitityMessageAction.EnitityStartAngrySkill)
            {
                // 玩家拖动放出的大招
                EventMessageEnitityStartAngrySkill angry = (EventMessageEnitityStartAngrySkill)message;
                CSkillBass skill = GetSkill(angry.skillId);
                if (skill == null)
                {
                    return;
                }
                EventMessageEnititySelect select = new EventMessageEnititySelect();
                select.pos = angry.pos;
                select.id = angry.id;
                select.scrId = angry.scrId;
                // The skill receives an EventMessageEnititySelect rather than an int, so its
                // useSkill must accept that type.
                skill.useSkill(select);

                SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(skill.m_data.moudleID, CsvType.CSV_TYPE_SKILL);
                EventMessageFreezeTimeOut freeze = new EventMessageFreezeTimeOut();
                freeze.skillID = skill.m_data.id;
                // Schedules the end of the cooldown; when it fires, the freezeTimeOut case above
                // clears isFreezed. Example: coolDown 8000 ends after 8 seconds.
                AppUtility.Singleton<EventMgr>.GetInstance().AddTimeEvent(moudleData.coolDown / 1000.0f, freeze);
            }
        }

        /// <summary>
        /// 自动战斗：宠物的技能冷却好了就放
        /// </summary>
        public void Update(float deltaTime)
        {
            if (!m_autoSkill)
            {
                return;
            }
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            // A copy of the values, so skills that change the dictionary while being used don't
            // break the loop.
            List<CSkillBass> skills = new List<CSkillBass>(m_skillDic.Values);
            for (int i = 0; i < skills.Count; i++)
            {
                if (!(skills[i] is CPetSkill) || !skills[i].canUse())
                {
                    continue;
                }
                CCreature pet = enitityMgr.GetEnitity(skills[i].m_data.carryID);
                // Only living creatures in the current pet list use their skills automatically.
                if (pet == null || !pet.IsAlive() || !enitityMgr.GetPetList().Contains(pet))
                {
                    continue;
                }
                SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(skills[i].m_data.moudleID, CsvType.CSV_TYPE_SKILL);
                int destId = pet.GetId();
                // useObject 1 aims at the nearest enemy at any distance and skips the skill when
                // there is none; any other value targets the pet itself.
                if (moudleData.useObject == 1)
                {
                    CCreature target = enitityMgr.FindNearEnemy(pet, float.MaxValue);
                    if (target == null)
                    {
                        continue;
                    }
                    destId = target.GetId();
                }
                // The target ID is passed boxed as an object.
                skills[i].useSkill(destId);
            }
        }

        public void DestroyAll()
        {
            m_skillDic.Clear();
        }
    }
}
