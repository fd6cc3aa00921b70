/*
 * Decides whether a pet's skill may fire and carries it out, reading the skill's table row by
 * m_data.moudleID on each call. useSkill branches on the row's isBullet, useObject and range
 * fields: bullet skills spawn bullet entities through EnitityMgr, while buff skills build single,
 * circle or all-creature buff data for CBuffMgr and play effects. An EventMessageEnititySelect
 * argument is routed to useAngrySkill instead, which plays cast visuals on the selecting creature
 * and applies the skill to the creatures carried in the message. Circle buffs go through
 * PlayRangeEffect, which loads effects asynchronously with the two FinshLoad callbacks and either
 * creates the buff at once or schedules it as a timed event. The isFreezed flag is set by both use
 * paths and read by canUse.
 */
using System;
using System.Collections.Generic;
using Bass2D;
using common;
using UnityEngine;
using GameLogical.GameEnitity;
using GameLogical.GameSkill.Buff;
using MGResouce;
using GameEvent;

namespace GameLogical.GameSkill
{
    /// <summary>
    /// Skill owned by a pet entity; m_data supplies the owner's entity id (carryID), the skill
    /// table row (moudleID), this skill's own id and an area value (range) used by circle buffs.
    /// </summary>
    public class CPetSkill : CSkillBass
    {

        public CPetSkill()
        {

        }

        /// <summary>
        /// Checks run in a fixed order: a missing or non-pet owner always fails, a row with
        /// activateType 2 then succeeds before the other checks, and only other rows are blocked by
        /// the pet's cantSkill effect flag or by the cooldown flag.
        /// </summary>
        public override bool canUse()
        {
        
            CPet pet = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID) as CPet;

            if (pet == null)
            {
                return false;
            }
            
		    SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.moudleID, CsvType.CSV_TYPE_SKILL);
		
		    // Because this return comes first, such skills ignore both cantSkill and isFreezed.
		    if(moudleData.activateType == 2)
		    {
				return true;
			}
            if (pet.effectData.cantSkill == true)
            {
                return false;
            }
            if (this.isFreezed == true)
            {
                return false;
            }
            return true;
        }

        //目标数据
        public override void useSkill(System.Object destObject)
        {
            // The as-cast yields null for anything else, including a boxed int, so a plain target
            // id falls through to the table-driven path below.
            EventMessageEnititySelect message = destObject as EventMessageEnititySelect;

            if(message != null)
            {
                this.useAngrySkill(message);
                return;
            }

            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.moudleID, CsvType.CSV_TYPE_SKILL);


            // The skill is frozen before the timer is queued; coolDown is in milliseconds and
            // divided as a float, so 1500 gives a timer of 1.5 s rather than 1, and the message
            // carries this skill's id.
            this.isFreezed = true;
            EventMessageFreezeTimeOut message1 = new EventMessageFreezeTimeOut();
            message1.skillID = m_data.id;
            AppUtility.Singleton<EventMgr>.GetInstance().AddTimeEvent(moudleData.coolDown / 1000.0f, message1);
            isFreezed = true;

            // Every bullet built below takes its flight effect from effectID[1], its end effect
            // from effectID[2], the row's buffer as its buff, and starts at the owner's skill
            // anchor point.
            if (moudleData.isBullet == 1)
            {
                if (moudleData.useObject == 1)
                {
                    BulletData data = new BulletData();
                    data.scrID = m_data.carryID;
                    // destObject must be a boxed int entity id on this path, since the unboxing
                    // cast throws for any other type.
                    data.destID = (int)destObject;
                    // The length check only logs; execution continues into the indexing that
                    // follows.
                    if (moudleData.effectID.Count < 4)
                    {
                        AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                    }
                    data.effectID = moudleData.effectID[1];
                    data.effectEndID = moudleData.effectID[2];
                    data.buffID = moudleData.buffer;
                    data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                    AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
                }
                else if (moudleData.useObject == 2)
                {
                    List<CCreature> petList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();
                    // With range 3 one bullet is fired per entry of the pet list, with no check on
                    // blood, so three pets give three bullets.
                    if (moudleData.range == 3)
                    {
                        for (int i = 0; i < petList.Count; i++)
                        {
                            BulletData data = new BulletData();
                            data.scrID = m_data.carryID;
                            data.destID = petList[i].GetId();
                            if (moudleData.effectID.Count < 4)
                            {
                                AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                            }
                            data.effectID = moudleData.effectID[1];
                            data.effectEndID = moudleData.effectID[2];
                            data.buffID = moudleData.buffer;
                            data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                            AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
                        }
                    }
                    else
                    {

                        // Picks the pet with the lowest positive raw blood: with blood 0, 40 and
                        // 25 the pet at 25 wins; the strict comparison keeps the first of equal
                        // values, and if no pet has blood above zero the target id stays -1.
                        int i = -1;
                        int min = Int32.MaxValue;
                        for (int j = 0; j < petList.Count; j++)
                        {
                            if (petList[j].GetFightCreatureData().blood < min && petList[j].GetFightCreatureData().blood > 0)
                            {
                                i = petList[j].GetId();
                                min = petList[j].GetFightCreatureData().blood;
                            }
                        }
                        BulletData data = new BulletData();
                        data.scrID = m_data.carryID;
                        data.destID = i;
                        if (moudleData.effectID.Count < 4)
                        {
                            AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                        }
                        data.effectID = moudleData.effectID[1];
                        data.effectEndID = moudleData.effectID[2];
                        data.buffID = moudleData.buffer;
                        data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                        AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
                    }
                }
                else if (moudleData.useObject == 3)
                {
                    // useObject 3 makes the owner its own bullet target, so source and destination
                    // ids are equal.
                    BulletData data = new BulletData();
                    data.scrID = m_data.carryID;
                    data.destID = m_data.carryID;

                    if (moudleData.effectID.Count < 4)
                    {
                        AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                    }
                    data.effectID = moudleData.effectID[1];
                    data.effectEndID = moudleData.effectID[2];
                    data.buffID = moudleData.buffer;
                    data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                    AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
                }
            }
            else if (moudleData.isBullet == 2)//是buff技能
            {
                if (moudleData.range == 1)//单体buff
                {
                    // useObject 1 buffs the creature whose id was passed in and plays the effect
                    // on it.
                    if (moudleData.useObject == 1)
                    {
                        SingleBuffCreateData buffData = new SingleBuffCreateData();
                        buffData.buffModuleID = moudleData.buffer;
                        buffData.buffRate = moudleData.buffRate;
                        buffData.srcCreatureID = m_data.carryID;
                        buffData.destCreatureID = (int)destObject;
                        buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;

                        AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

                        PlayEffect(destObject);
                    }
                    else if (moudleData.useObject == 2)
                    {
                        List<CCreature> petList = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();
                        if (moudleData.range == 3)
                        {
                            for (int i = 0; i < petList.Count; i++)
                            {
                                BulletData data = new BulletData();
                                data.scrID = m_data.carryID;
                                data.destID = petList[i].GetId();
                                if (moudleData.effectID.Count < 4)
                                {
                                    AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                                }
                                data.effectID = moudleData.effectID[1];
                                data.effectEndID = moudleData.effectID[2];
                                data.buffID = moudleData.buffer;
                                data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                                AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
                            }
                        }
                        else
                        {
                            // Chooses by blood fraction rather than raw blood: pets at 30/100 and
                            // 50/200 give 0.3 and 0.25, so the second is picked, whereas the
                            // bullet branch above would pick the first. Pets at zero blood are
                            // skipped, and with none alive -1 is passed to the buff and effect.
                            int i = -1;
                            float min = float.MaxValue;
                            float hpPercent;
                            for (int j = 0; j < petList.Count; j++)
                            {
                                hpPercent = (float)petList[j].GetFightCreatureData().blood / (float)petList[j].GetFightCreatureData().maxBlood;
                                if (hpPercent < min && petList[j].GetFightCreatureData().blood > 0)
                                {
                                    i = petList[j].GetId();
                                    min = hpPercent;
                                }
                            }

                            SingleBuffCreateData buffData = new SingleBuffCreateData();
                            buffData.buffModuleID = moudleData.buffer;
                            buffData.buffRate = moudleData.buffRate;
                            buffData.srcCreatureID = m_data.carryID;
                            buffData.destCreatureID = i;
                            buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;

                            AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

                            PlayEffect(i);
                        }
                        
                    }
                    else if (moudleData.useObject == 3)
                    {
                        // useObject 3 applies the single buff to the owner itself and plays the
                        // effect there.
                        SingleBuffCreateData buffData = new SingleBuffCreateData();
                        buffData.buffModuleID = moudleData.buffer;
                        buffData.buffRate = moudleData.buffRate;
                        buffData.srcCreatureID = m_data.carryID;
                        buffData.destCreatureID = m_data.carryID;
                        buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;

                        AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

                        PlayEffect(m_data.carryID);
                    }
                }
                else if (moudleData.range == 2)//群体技能
                {
                    // The circle buff is only built here; creating it is left to PlayRangeEffect.
                    RangeBuffCreateData buffData = new RangeBuffCreateData();
                    buffData.buffModuleID = moudleData.buffer;
                    buffData.buffRate = moudleData.buffRate;
                    buffData.srcCreatureID = m_data.carryID;

                    // destObject is dereferenced as an entity here for every useObject value, so
                    // it must be a valid entity id even when the pets are gathered around the
                    // owner.
                    CCreature destCreature = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity((int)destObject);
                    CCreature srcCreratue = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID);
                    // useObject 1 gathers monsters around the target creature, any other value
                    // gathers pets around the owner, both using m_data.range as the area argument.
                    if (moudleData.useObject == 1)
                    {

                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().FindAreaCreatureList(destCreature, GameLogical.GameEnitity.EnitityType.ENITITY_TYPE_MONSTER, m_data.range);
                    }
                    else
                    {
                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().FindAreaCreatureList(srcCreratue, GameLogical.GameEnitity.EnitityType.ENITITY_TYPE_PET, m_data.range);
                    }
                    // The effect position is the target creature's position in both cases, not the
                    // centre the pets were gathered from.
                    buffData.destPos = destCreature.GetRenderObject().transform.position;
                    buffData.rangeType = BuffRangeType.BUFF_RANGE_CIRCLE;

                    PlayRangeEffect(buffData);
                }
                else if(moudleData.range == 3)
                {
                    // Every monster or every pet receives one all-range buff, with no filter on
                    // death or weakness in this path.
                    AllBuffCreatureData buffData = new AllBuffCreatureData();
                    buffData.buffModuleID = moudleData.buffer;
                    buffData.buffRate = moudleData.buffRate;
                    buffData.srcCreatureID = m_data.carryID;
                    buffData.rangeType = BuffRangeType.BUFF_RANGE_ALL;
                    if (moudleData.useObject == 1)
                    {
                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().GetMonsterList();
                    }
                    else
                    {
                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();
                    }



                    
                    AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

                    // The visual effect is played only on the first creature in the list, and
                    // skipped when the list is empty.
                    if (buffData.destCreatures.Count != 0)
                    {
                        PlayEffect(buffData.destCreatures[0].GetId());
                    }


                }
            }
        }

        /// <summary>
        /// Applies a skill chosen through a selection event: scrId names the casting creature, id
        /// holds the list of target creatures and pos the chosen point.
        /// </summary>
        public void useAngrySkill(EventMessageEnititySelect eventData)
        {
            // The int overload of Random.Range excludes its upper bound, so num is 0 to 99 and the
            // camera shakes on 10 of 100 values, a 10% chance.
            int num = UnityEngine.Random.Range(0,100);

            if(num < 10)
            {
                common.common.shakeCamera(true);
            }

            //背景效果显示  
		    GameObject BGObject = null;
            GameObject foot = null;
            GameObject body = null;
            // Two cast-effect prefabs are instantiated each time; the body one's animation gets
            // sort order 3.
            BGObject = gameGlobal.g_rescoureMgr.GetGameObjectResource("shifa");
		    foot = GameObject.Instantiate(BGObject) as GameObject;
		   
		    BGObject = gameGlobal.g_rescoureMgr.GetGameObjectResource("shifa2");
		    body = GameObject.Instantiate(BGObject) as GameObject;
		    ((body.transform.FindChild("creature")).GetComponent("Amin_2D_Ex") as Amin_2D_Ex).sortOrder = 3;
		   
		    CCreature monster = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(eventData.scrId);
		
		    Transform trans = monster.GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_ROOT);

		    // The effects are attached to the foot and body anchors under the caster's root point;
		    // without that root point they stay where they were instantiated and unparented.
		    if(trans != null)
		    {
		    	foot.transform.position = trans.FindChild("foot").position;
		    	foot.transform.parent = trans.FindChild("foot");
		    	foot.transform.FindChild("creature").animation.Play("effect");
		    
		    	body.transform.position = trans.FindChild("body").position;
		    	body.transform.parent = trans.FindChild("body");			
		    	body.transform.FindChild("creature").animation.Play("effect");
		    }
		
		
            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().skillCsvData.dataDic[m_data.moudleID];
            //处理数据
            this.isFreezed = true;

        

            if (eventData == null)
            {
                return;
            }

            // The visuals and freeze above have already happened when a missing or empty target
            // list makes the method return.
            List<CCreature> destCreatureList = eventData.id as List<CCreature>;
            if (destCreatureList == null || destCreatureList.Count < 1)
            {
                return;
            }
            // A bullet skill fires one bullet at the first listed creature only, with the same
            // effect slots as in useSkill.
            if (moudleData.isBullet == 1)
            {
                BulletData data = new BulletData();
                data.scrID = m_data.carryID;
                data.destID = destCreatureList[0].GetId();
                if(moudleData.effectID.Count < 4)
                {
                    AppUtility.Singleton<debug>.GetInstance().Error("Skill effect id error:" + moudleData.id);
                }
                data.effectID = moudleData.effectID[1];
                data.effectEndID = moudleData.effectID[2];
                data.buffID = moudleData.buffer;
                data.pos = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID).GetRenderObject().transform.FindChild(gameGlobal.CREATURE_POIN_SKILL).position;

                AppUtility.Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
            }
            else if (moudleData.isBullet == 2)//是buff技能
            {
                if (moudleData.range == 1)//单体buff
                {
                    // The single buff is applied only when the first target is neither weak nor
                    // dead; otherwise nothing further happens.
                    if (destCreatureList[0].GetEnitityAiState() != AI.AIState.AI_STATE_WEAK && destCreatureList[0].GetEnitityAiState() != AI.AIState.AI_STATE_DEATH)
                    {
                        SingleBuffCreateData buffData = new SingleBuffCreateData();
                        buffData.buffModuleID = moudleData.buffer;
                        buffData.buffRate = moudleData.buffRate;
                        buffData.srcCreatureID = m_data.carryID;
                        buffData.destCreatureID = destCreatureList[0].GetId();
                        buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;

                        AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

                        PlayEffect(destCreatureList[0].GetId());
                    }
                }
                else if (moudleData.range == 2)//群体技能
                {
                    // Unlike useSkill, the circle uses the creatures and point already chosen in
                    // the message rather than searching an area.
                    RangeBuffCreateData buffData = new RangeBuffCreateData();
                    buffData.buffModuleID = moudleData.buffer;
                    buffData.buffRate = moudleData.buffRate;
                    buffData.srcCreatureID = m_data.carryID;
                    buffData.destCreatures = (List<CCreature>)eventData.id;
                    buffData.destPos = eventData.pos;
                    buffData.rangeType = BuffRangeType.BUFF_RANGE_CIRCLE;

                    PlayRangeEffect(buffData);

                }
                else if (moudleData.range == 3)
                {
                    // The AllBuffCreatureData is used only to gather the list; each living,
                    // non-weak creature then gets its own single buff, and the effect plays on the
                    // owner rather than on a target.
                    AllBuffCreatureData buffData = new AllBuffCreatureData();
                    buffData.buffModuleID = moudleData.buffer;
                    buffData.buffRate = moudleData.buffRate;
                    buffData.srcCreatureID = m_data.carryID;
                    buffData.rangeType = BuffRangeType.BUFF_RANGE_ALL;
                    if (moudleData.useObject == 1)
                    {
                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().GetMonsterList();
                    }
                    else if (moudleData.useObject == 2)
                    {
                        buffData.destCreatures = AppUtility.Singleton<EnitityMgr>.GetInstance().GetPetList();
                    }
                    for(int i = 0;i<buffData.destCreatures.Count;i++)
                    {
                        if(buffData.destCreatures[i].GetEnitityAiState() != AI.AIState.AI_STATE_DEATH && buffData.destCreatures[i].GetEnitityAiState() != AI.AIState.AI_STATE_WEAK)
                        {
                         
                            SingleBuffCreateData sbuffData = new SingleBuffCreateData();
                            sbuffData.buffModuleID = moudleData.buffer;
                            sbuffData.buffRate = moudleData.buffRate;
                            sbuffData.srcCreatureID = m_data.carryID;
                            sbuffData.destCreatureID = buffData.destCreatures[i].GetId();
                            sbuffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;

                            AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(sbuffData);
                        }
                    }
                    PlayEffect(m_data.carryID);
                }
            }
            else
            {
                // Any isBullet value other than 1 or 2 is only logged.
                AppUtility.Singleton<debug>.GetInstance().Error("SkillMoudleData is bullet data error:" + m_data.moudleID);
            }
        }

       
        /// <summary>
        /// Plays a circle skill's visuals and decides when its buff is created. effectID[0] is a
        /// cast effect loaded under the owner and effectID[2] an area effect at destPos, with -1
        /// meaning none. When the area effect exists on a buff row the buff is deferred 0.5 s
        /// through a timed event; otherwise it is created immediately. For example effectID 5, -1,
        /// -1 loads the cast effect and applies the buff at once.
        /// </summary>
        protected void PlayRangeEffect(RangeBuffCreateData rangeBuffData)
        {
            SkillMoudleData moudleData = (SkillMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().skillCsvData.dataDic[m_data.moudleID];

            //释放特效
            ResourceMoudleData resData = null;
            if (moudleData.effectID[0] != -1)
            {
                // Loading is asynchronous; FinshLoadRangeEffect receives the loaded object
                // together with this data, whose parent is the owner's transform.
                resData = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(moudleData.effectID[0], CsvType.CSV_TYPE_RESOUCE);

                LoadEffectData data = new LoadEffectData();
                data.packName = resData.packagePath;
                data.name = resData.path;
                data.fun = FinshLoadRangeEffect;
                CCreature srcCreature = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_data.carryID);
                data.parent = srcCreature.GetRenderObject().transform;
                data.pos = rangeBuffData.destPos;

                BundleMgr.Instance.LoadFightEffect(data);
            }



            //获取AOE效果
            if (moudleData.effectID[2] != -1 && moudleData.isBullet == 2)
            {
                resData = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(moudleData.effectID[2], CsvType.CSV_TYPE_RESOUCE);

                LoadEffectData data = new LoadEffectData();
                data.packName = resData.packagePath;
                data.name = resData.path;
                data.fun = FinshLoadRangeBuffEffect;
                data.pos = rangeBuffData.destPos;

                BundleMgr.Instance.LoadFightEffect(data);


                // The message gets its own copy of the target list, so it does not share the
                // caller's list object while waiting.
                EventMessageSkillBuff message2 = new EventMessageSkillBuff();
                message2.rangeBuffCreatureData = new RangeBuffCreateData();
                message2.rangeBuffCreatureData.buffModuleID = rangeBuffData.buffModuleID;
                message2.rangeBuffCreatureData.buffRate = moudleData.buffRate;
                message2.rangeBuffCreatureData.destPos = rangeBuffData.destPos;
                message2.rangeBuffCreatureData.rangeType = rangeBuffData.rangeType;
                message2.rangeBuffCreatureData.srcCreatureID = rangeBuffData.srcCreatureID;
                message2.rangeBuffCreatureData.destCreatures = new List<CCreature>();
                for (int i = 0; i < rangeBuffData.destCreatures.Count; i++)
                {
                    message2.rangeBuffCreatureData.destCreatures.Add(rangeBuffData.destCreatures[i]);
                }
                AppUtility.Singleton<EventMgr>.GetInstance().AddTimeEvent(0.5f, message2);
            }
            else
            {
                // With no area effect the buff is created synchronously, before either effect has
                // finished loading.
                AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(rangeBuffData);
            }
        }



        /// <summary>
        /// Callback for the cast effect: does nothing if loading failed or no parent was given.
        /// </summary>
        public void FinshLoadRangeEffect(UnityEngine.Object ob, LoadEffectData data)
        {
            if (ob != null && data.parent != null)
            {
                GameObject goAvata = GameObject.Instantiate(ob) as GameObject;


                // When the prefab has a creature child and the parent has a root point, its
                // Amin_2D_Ex attachPos selects the named anchor under that root point; an empty
                // attachPos attaches to the parent itself.
                Transform realModel = goAvata.transform.FindChild("creature");

                Transform transChild = data.parent.FindChild(gameGlobal.CREATURE_POIN_ROOT);
                if(realModel != null && transChild != null)
                {

                    Amin_2D_Ex amin = realModel.GetComponent("Amin_2D_Ex") as Amin_2D_Ex;
                    if (amin.attachPos != string.Empty)
                    {
                        goAvata.transform.position = transChild.FindChild(amin.attachPos).position;
                        goAvata.transform.parent = transChild.FindChild(amin.attachPos);

                    }
                    else
                    {
                        goAvata.transform.position = data.parent.position;
                        goAvata.transform.parent = data.parent;
                    }

                }
                else
                {
                    // Without those nodes the effect sits at the parent, copies the rotation of
                    // the parent's creature-root child and is parented to it.
                    goAvata.transform.position = data.parent.position;
                    goAvata.transform.rotation = data.parent.FindChild(gameGlobal.CREATURE_ROOT).rotation;
                    goAvata.transform.parent = data.parent;
                }
                // This runs in all branches after placement and expects the prefab to have a
                // creature child with an animation.
                goAvata.transform.FindChild("creature").animation.Play("effect");
            }
        }

        /// <summary>
        /// Callback for the area effect: places it at the requested position without a parent, and
        /// plays its animation only when the creature child and its animation exist.
        /// </summary>
        public void FinshLoadRangeBuffEffect(UnityEngine.Object ob, LoadEffectData data)
        {
            if (ob != null)
            {
                GameObject goAvata = GameObject.Instantiate(ob) as GameObject;

                goAvata.transform.position = data.pos;

                Transform realModel = goAvata.transform.FindChild("creature");
                if (realModel != null && realModel.animation != null)
                {
                    realModel.animation.Play("effect");
                }

                
            }
        }


        //处理事件消息
        public override void OnMessage(EventMessageBase message)
        {
        }

		
    }
}
