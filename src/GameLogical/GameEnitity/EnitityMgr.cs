/*
 * Keeps every battle entity in one id-keyed dictionary, plus role lists for fighting pets, backup
 * pets, monsters (including PVP enemy pets) and bullets. It builds entities from pet records,
 * table rows and wave data, and drives them each frame. Animation events and level wave events
 * reach it through OnMessage, which maps a render GameObject back to its creature and forwards the
 * hit, skill, death end or pet swap. Init must run first, and SetScene should come before creation
 * because renders are parented to the stored root. All removal goes through one routine that also
 * drops the entity's skills and buffs.
 */
using System.Collections.Generic;
using UnityEngine;
using common;
using GameEvent;
using GameLogical.GameLevel;
using GameLogical.GameSkill;
using GameLogical.GameSkill.Skill;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 实体管理：创建、查找、刷新战斗中的宠物、怪物、子弹，以及城门的血量
    /// </summary>
    public class EnitityMgr : AppUtility.Singleton<EnitityMgr>, IEvent
    {
        // 城门的位置，怪物走到这里就攻击城门
        public const float CITY_X = 8f;

        // 死亡动作的时间
        public const float DEATH_TIME = 1f;

        // 表里的攻击、视野范围一格在场景里的长度
        public const float AREA_SCALE = 10f;

        // 表里的速度换成场景里每秒走的长度
        public const float SPEED_SCALE = 0.1f;

        // 城门
        public FightCreatureData city = new FightCreatureData();

        // 主角
        public CPlayer palyer = new CPlayer();

        // 场景被定住(暂停、引导)的层数，大于0时不能拖动换宠
        public int m_staticScene;

        // 本场战斗对怪物造成的总伤害
        public int m_monsterHurt;

        /// <summary>
        /// Every entity by id; the role lists below hold the same objects, so additions and
        /// removals must touch both.
        /// </summary>
        protected Dictionary<int, CCreature> m_enitityDic = new Dictionary<int, CCreature>();

        /// <summary>
        /// Fighting pets with seat below 4; Update runs them, and no method here removes them
        /// except RemoveEnitity and DestroyAll.
        /// </summary>
        protected List<CCreature> m_petList = new List<CCreature>();

        /// <summary>
        /// Benched pets, created without a render and not updated until ChangePet swaps them in.
        /// </summary>
        protected List<CCreature> m_backupPetList = new List<CCreature>();

        /// <summary>
        /// Monsters and, in PVP, the enemy's pets; Update removes them only after their death
        /// animation has ended.
        /// </summary>
        protected List<CCreature> m_monsterList = new List<CCreature>();

        protected List<CBullet> m_bulletList = new List<CBullet>();

        /// <summary>
        /// One counter for all entity kinds; DestroyAll does not reset it, so ids keep rising
        /// across battles while the singleton lives.
        /// </summary>
        protected int m_nextId = 1;

        // 战斗场景的根节点
        protected Transform m_sceneRoot;

        /// <summary>
        /// Registers for level and entity messages, then clears whatever the previous battle left.
        /// </summary>
        public void Init()
        {
            AppUtility.Singleton<EventMgr>.GetInstance().AddLinsener(this);
            DestroyAll();
        }

        public void SetScene(Transform sceneRoot)
        {
            m_sceneRoot = sceneRoot;
        }

        public void CreateCity(int blood)
        {
            // A new record replaces the old one, so earlier gate damage does not carry over; the
            // gate starts at full blood.
            city = new FightCreatureData();
            city.blood = blood;
            city.maxBlood = blood;
        }

        /// <summary>
        /// 创建实体：宠物(PetDto)、怪物(CreateMonsterData)、子弹(BulletData)
        /// </summary>
        public CCreature CreateEnitity(EnitityType type, object data)
        {
            CCreature creature = null;
            // data must be the type named for each case or the cast throws; a type with no case
            // returns null.
            switch (type)
            {
                case EnitityType.ENITITY_TYPE_PET:
                    {
                        // This path always makes a player-side pet (camp 0); enemy pets must go
                        // through CreatePet directly.
                        creature = CreatePet((PetDto)data, 0);
                        break;
                    }
                case EnitityType.ENITITY_TYPE_MONSTER:
                    {
                        creature = CreateMonster((CreateMonsterData)data);
                        break;
                    }
                case EnitityType.ENITITY_TYPE_BULLET:
                    {
                        // Bullets get a data record holding only id and type, and are tracked in
                        // the bullet list rather than the monster or pet lists.
                        CBullet bullet = new CBullet();
                        bullet.id = m_nextId++;
                        bullet.m_bulletData = (BulletData)data;
                        bullet.m_data = new FightCreatureData();
                        bullet.m_data.id = bullet.id;
                        bullet.m_data.enitityType = EnitityType.ENITITY_TYPE_BULLET;
                        bullet.CreateRender(m_sceneRoot);
                        m_enitityDic.Add(bullet.id, bullet);
                        m_bulletList.Add(bullet);
                        creature = bullet;
                        break;
                    }
            }
            return creature;
        }

        /// <summary>
        /// 我方宠物(camp 0)出战在左边；PVP对方宠物(camp 1)从右边像怪物一样走过来打
        /// </summary>
        public CCreature CreatePet(PetDto dto, int camp)
        {
            PetMoudleData moudle = (PetMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(dto.betConfigId, CsvType.CSV_TYPE_PET);

            CCreature pet;
            // Enemy pets are built as CMonster so they walk and cast skills like monsters.
            if (camp == 0)
            {
                pet = new CPet();
            }
            else
            {
                pet = new CMonster();
            }
            pet.id = m_nextId++;
            pet.m_camp = camp;

            FightCreatureData data = new FightCreatureData();
            data.id = pet.id;
            data.enitityType = EnitityType.ENITITY_TYPE_PET;
            data.moudleID = dto.betConfigId;
            data.petId = dto.id;
            data.seat = dto.seat;
            for (int i = 0; i < dto.skillDtoList.Count; i++)
            {
                data.skillList.Add(dto.skillDtoList[i].skillConfigId);
            }
            data.blood = dto.hp;
            data.maxBlood = dto.hp;
            data.attack = dto.attack;
            data.crit = dto.crit;
            data.duck = dto.duck;
            data.resourceID = moudle.resourceID;
            // Table values are scaled into scene units: for example, speed 5 becomes 0.5 per
            // second, and an attack area of 3 becomes 30.
            data.moveSpeed = moudle.speed * SPEED_SCALE;
            data.attackArea = moudle.attackArea * AREA_SCALE;
            data.eyeShotArea = moudle.eyeShotArea * AREA_SCALE;
            data.curAttackCD = data.attackCD;
            data.pos = GetSeatPos(dto.seat, camp);
            pet.m_data = data;

            m_enitityDic.Add(pet.id, pet);
            // Enemy pets join the monster list whatever their seat. Player pets with seat below 4
            // fight and get a render, while higher seats wait on the bench with no render.
            if (camp != 0)
            {
                m_monsterList.Add(pet);
                pet.CreateRender(m_sceneRoot);
                AddMonsterSkill((CMonster)pet, data.skillList);
            }
            else if (dto.seat < 4)
            {
                m_petList.Add(pet);
                pet.CreateRender(m_sceneRoot);
            }
            else
            {
                m_backupPetList.Add(pet);
            }
            return pet;
        }

        /// <summary>
        /// Builds a camp-1 monster from its table row and the wave data passed in.
        /// </summary>
        protected CCreature CreateMonster(CreateMonsterData createData)
        {
            MonsterMoudleData moudle = (MonsterMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(createData.moudleID, CsvType.CSV_TYPE_MONSTER);

            CMonster monster = new CMonster();
            monster.id = m_nextId++;
            monster.m_camp = 1;

            FightCreatureData data = new FightCreatureData();
            data.id = monster.id;
            data.enitityType = EnitityType.ENITITY_TYPE_MONSTER;
            data.moudleID = createData.moudleID;
            data.rewardID = createData.rewardID;
            data.maxBlood = moudle.blood;
            // A lastHp of -1 means full health; for example, table blood 500 with lastHp 200 gives
            // 200 of 500.
            data.blood = createData.lastHp == -1 ? moudle.blood : createData.lastHp;
            data.attack = moudle.attack;
            // crit and duck are filled from the table's heavy and dodge values.
            data.crit = moudle.heavy;
            data.duck = moudle.dodge;
            data.resourceID = moudle.resourceID;
            data.moveSpeed = moudle.speed * SPEED_SCALE;
            data.attackArea = moudle.attackArea * AREA_SCALE;
            data.eyeShotArea = moudle.eyeShotArea * AREA_SCALE;
            data.skillList.AddRange(moudle.skillList);
            data.curAttackCD = data.attackCD;
            data.pos = createData.pos;
            monster.m_data = data;

            m_enitityDic.Add(monster.id, monster);
            m_monsterList.Add(monster);
            monster.CreateRender(m_sceneRoot);
            AddMonsterSkill(monster, data.skillList);
            return monster;
        }

        /// <summary>
        /// Turns skill config ids into skill instances carried by the monster's id, skipping ids of
        /// 0 or below. RemoveEnitity later frees them by that same id.
        /// </summary>
        protected void AddMonsterSkill(CMonster monster, List<int> skillList)
        {
            for (int i = 0; i < skillList.Count; i++)
            {
                if (skillList[i] <= 0)
                {
                    continue;
                }
                int skillId = AppUtility.Singleton<SkillMgr>.GetInstance().CreateSkill(SkillType.SKILL_TYPE_MONSTER, skillList[i], monster.id);
                monster.m_skillList.Add(AppUtility.Singleton<SkillMgr>.GetInstance().GetSkill(skillId));
            }
        }

        /// <summary>
        /// 一波怪物：按点上的怪物列表依次排在右边
        /// </summary>
        public void CreateWave(PointNpcDto pointData)
        {
            for (int i = 0; i < pointData.npcList.Count; i++)
            {
                NpcDto npc = pointData.npcList[i];
                CreateMonsterData data = new CreateMonsterData();
                data.moudleID = npc.npcId;
                data.rewardID = npc.rewardId;
                // 没有剩余血量(怪物入侵以外)时满血
                data.lastHp = npc.lastHp > 0 ? npc.lastHp : -1;
                // Three columns 8 apart, with y wrapping by 17 within 56. For example, i=0 is at
                // (130,12), i=1 at (138,29), i=2 at (146,46), i=3 at (130,63) and i=4 at (138,24).
                data.pos = new Vector3(130 + (i % 3) * 8, 12 + (i * 17) % 56, 0);
                CreateEnitity(EnitityType.ENITITY_TYPE_MONSTER, data);
            }
        }

        /// <summary>
        /// 阵位的位置：我方在左，对方在右
        /// </summary>
        public Vector3 GetSeatPos(int seat, int camp)
        {
            // Only seat mod 4 matters, so seat 5 stands where seat 1 does. Odd indices stand 10
            // units toward the middle; for example, seat 1 is at (34,28) for camp 0 and at
            // (108,28) for camp 1.
            int index = seat % 4;
            float x = 24 + (index % 2) * 10;
            if (camp != 0)
            {
                x = 118 - (index % 2) * 10;
            }
            return new Vector3(x, 12 + index * 16, 0);
        }

        public CCreature GetEnitity(int id)
        {
            CCreature creature;
            if (m_enitityDic.TryGetValue(id, out creature))
            {
                return creature;
            }
            return null;
        }

        /// <summary>
        /// 按表现节点(或它下面的节点)找生物
        /// </summary>
        public CCreature FindEnitity(GameObject ob)
        {
            // Walks from the given object up through its parents, scanning every entity's render
            // at each level, so a child object still resolves. Null input or no match gives null;
            // cost grows with hierarchy depth times entity count.
            Transform t = ob == null ? null : ob.transform;
            while (t != null)
            {
                foreach (CCreature creature in m_enitityDic.Values)
                {
                    if (creature.GetRenderObject() != null && creature.GetRenderObject() == t.gameObject)
                    {
                        return creature;
                    }
                }
                t = t.parent;
            }
            return null;
        }

        /// <summary>
        /// These return the manager's own lists, so changes made by callers change manager state.
        /// </summary>
        public List<CCreature> GetPetList()
        {
            return m_petList;
        }

        public List<CCreature> GetBackupPetList()
        {
            return m_backupPetList;
        }

        public List<CCreature> GetMonsterList()
        {
            return m_monsterList;
        }

        /// <summary>
        /// Monster type selects the monster list; any other type, including bullets, selects the
        /// fighting pets. Backup pets are never searched.
        /// </summary>
        protected List<CCreature> GetList(EnitityType type)
        {
            if (type == EnitityType.ENITITY_TYPE_MONSTER)
            {
                return m_monsterList;
            }
            return m_petList;
        }

        /// <summary>
        /// pos附近(只看xy)最近的活着的生物，distanceSQ为距离的平方
        /// </summary>
        public void FindNearCreatureXY(Vector3 pos, EnitityType type, ref CCreature creature, ref float distanceSQ)
        {
            // Starting at null and float.MaxValue lets callers detect that nothing was found.
            // Distance uses the render's localPosition and skips creatures without a render. On a
            // tie the earlier entry is kept because the test is strict.
            creature = null;
            distanceSQ = float.MaxValue;
            List<CCreature> list = GetList(type);
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsAlive() || list[i].GetRenderObject() == null)
                {
                    continue;
                }
                Vector3 d = list[i].GetRenderObject().transform.localPosition - pos;
                float dis = d.x * d.x + d.y * d.y;
                if (dis < distanceSQ)
                {
                    distanceSQ = dis;
                    creature = list[i];
                }
            }
        }

        /// <summary>
        /// center周围range内的活着的生物
        /// </summary>
        public List<CCreature> FindAreaCreatureList(CCreature center, EnitityType type, float range)
        {
            List<CCreature> result = new List<CCreature>();
            if (center == null)
            {
                return result;
            }
            List<CCreature> list = GetList(type);
            Vector3 pos = center.GetPosition();
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsAlive())
                {
                    continue;
                }
                Vector3 d = list[i].GetPosition() - pos;
                // Squared xy distance is compared with range squared, so the boundary counts and z
                // is ignored.
                if (d.x * d.x + d.y * d.y <= range * range)
                {
                    result.Add(list[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// range内离owner最近的活着的敌人
        /// </summary>
        public CCreature FindNearEnemy(CCreature owner, float range)
        {
            // Camp 0 searches monsters; every other camp searches the fighting pets.
            List<CCreature> list = owner.m_camp == 0 ? m_monsterList : m_petList;
            CCreature result = null;
            // Starting from range squared limits the search. With float.MaxValue this overflows to
            // infinity, so any living enemy qualifies. Ties go to the later entry because of <=.
            float min = range * range;
            Vector3 pos = owner.GetPosition();
            for (int i = 0; i < list.Count; i++)
            {
                if (!list[i].IsAlive())
                {
                    continue;
                }
                Vector3 d = list[i].GetPosition() - pos;
                float dis = d.x * d.x + d.y * d.y;
                if (dis <= min)
                {
                    min = dis;
                    result = list[i];
                }
            }
            return result;
        }

        /// <summary>
        /// 怪物攻击城门
        /// </summary>
        public void AttackCity(int hurt)
        {
            // Once the gate reaches 0, further hits are ignored; otherwise blood is clamped, so 30
            // blood hit for 50 leaves 0.
            if (city.blood <= 0)
            {
                return;
            }
            city.blood -= hurt;
            if (city.blood < 0)
            {
                city.blood = 0;
            }
            // The bar is updated only when the fight scene UI exists.
            if (gameGlobal.g_fightSceneUI != null)
            {
                gameGlobal.g_fightSceneUI.SetBloodProgressBar(city.blood);
            }
        }

        /// <summary>
        /// 新一波开始，宠物回到阵位
        /// </summary>
        public void ResetPet()
        {
            for (int i = 0; i < m_petList.Count; i++)
            {
                // Each fighting pet is cast to CPet and sent to its camp-0 seat position.
                CPet pet = m_petList[i] as CPet;
                pet.Reset(GetSeatPos(pet.m_data.seat, 0));
            }
        }

        public bool IsAllMonsterDead()
        {
            // Monsters stay listed through their death animation, so this becomes true only after
            // Update removes the last one.
            return m_monsterList.Count == 0;
        }

        public bool IsAllPetWeak()
        {
            // Only fighting pets count, and an empty list returns true.
            for (int i = 0; i < m_petList.Count; i++)
            {
                if (m_petList[i].IsAlive())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 换宠：替补scrId上场站到destId的位置，destId下场
        /// </summary>
        public void ChangePet(int scrId, int destId)
        {
            CCreature backup = GetEnitity(scrId);
            CCreature fight = GetEnitity(destId);
            // Nothing happens unless scrId is a backup pet and destId a fighting pet.
            if (backup == null || fight == null || !m_backupPetList.Contains(backup) || !m_petList.Contains(fight))
            {
                return;
            }
            // Seats are swapped and each list slot is replaced in place, so the incoming pet takes
            // the outgoing pet's index in the fight list.
            int seat = fight.m_data.seat;
            fight.m_data.seat = backup.m_data.seat;
            backup.m_data.seat = seat;

            m_petList[m_petList.IndexOf(fight)] = backup;
            m_backupPetList[m_backupPetList.IndexOf(backup)] = fight;
            // The outgoing pet loses its render and waits on the bench. The incoming one takes its
            // position, gets a render, and is set weak if it has no blood left.
            fight.Destroy();

            backup.m_data.pos = fight.GetPosition();
            backup.CreateRender(m_sceneRoot);
            if (backup.m_data.blood <= 0)
            {
                backup.m_ai.ChangeState(AI.AIState.AI_STATE_WEAK);
            }
        }

        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageModel == EventMessageModel.eEventMessageModel_Level)
            {
                // Only the wave-creation action is handled; other level actions are dropped.
                if (message.eventMessageAction == (int)LevelMessageAction.monsterPointCreate)
                {
                    CreateWave(((MonsterPointCreateMessage)message).pointData);
                }
                return;
            }

            if (message.eventMessageModel != EventMessageModel.eEventMessageModel_Enitity)
            {
                return;
            }
            // Each handled animation event finds its creature by GameObject and does nothing if
            // none matches.
            switch ((EnitityMessageAction)message.eventMessageAction)
            {
                case EnitityMessageAction.fightStart:
                    {
                        CCreature creature = FindEnitity(((EventMessageFightStart)message).ob);
                        if (creature != null)
                        {
                            creature.m_ai.Hit();
                        }
                        break;
                    }
                case EnitityMessageAction.deathEnd:
                    {
                        CCreature creature = FindEnitity(((EventMessageDeathEnd)message).ob);
                        if (creature != null)
                        {
                            creature.SetDeathEnd();
                        }
                        break;
                    }
                case EnitityMessageAction.skill:
                    {
                        CCreature creature = FindEnitity(((EventMessageSkill)message).ob);
                        if (creature != null)
                        {
                            creature.ReleaseSkill();
                        }
                        break;
                    }
                case EnitityMessageAction.skillEnd:
                    {
                        CCreature creature = FindEnitity(((EventMessageSkillEnd)message).ob);
                        if (creature != null)
                        {
                            creature.m_ai.SkillEnd();
                        }
                        break;
                    }
                case EnitityMessageAction.changePet:
                    {
                        EventMessageChangePet change = (EventMessageChangePet)message;
                        ChangePet(change.scrIndex, change.destIndex);
                        break;
                    }
            }
        }

        public void Update(float deltaTime)
        {
            // Pets run forward since this loop removes none. Monsters and bullets run backward
            // because RemoveEnitity deletes from the list being walked.
            for (int i = 0; i < m_petList.Count; i++)
            {
                m_petList[i].Update(deltaTime);
            }
            for (int i = m_monsterList.Count - 1; i >= 0; i--)
            {
                CCreature monster = m_monsterList[i];
                monster.Update(deltaTime);
                if (monster.IsDeathEnd())
                {
                    RemoveEnitity(monster);
                }
            }
            for (int i = m_bulletList.Count - 1; i >= 0; i--)
            {
                CBullet bullet = m_bulletList[i];
                bullet.Update(deltaTime);
                if (bullet.IsEnd())
                {
                    RemoveEnitity(bullet);
                }
            }
        }

        protected void RemoveEnitity(CCreature creature)
        {
            // Removes the creature from every list, because the caller does not say which one
            // holds it. It then frees the skills and buffs keyed by its id.
            creature.Destroy();
            m_enitityDic.Remove(creature.id);
            m_monsterList.Remove(creature);
            m_petList.Remove(creature);
            m_backupPetList.Remove(creature);
            if (creature is CBullet)
            {
                m_bulletList.Remove((CBullet)creature);
            }
            AppUtility.Singleton<SkillMgr>.GetInstance().RemoveCarrySkill(creature.id);
            AppUtility.Singleton<GameSkill.Buff.CBuffMgr>.GetInstance().RemoveCreatureBuff(creature.id);
        }

        /// <summary>
        /// 离开战斗，清掉所有实体
        /// </summary>
        public void DestroyAll()
        {
            // Renders are destroyed before the collections are cleared. The city record and
            // m_nextId are kept, and a new palyer replaces the old one.
            foreach (CCreature creature in m_enitityDic.Values)
            {
                creature.Destroy();
            }
            m_enitityDic.Clear();
            m_petList.Clear();
            m_backupPetList.Clear();
            m_monsterList.Clear();
            m_bulletList.Clear();
            m_staticScene = 0;
            m_monsterHurt = 0;
            palyer = new CPlayer();
        }
    }
}
