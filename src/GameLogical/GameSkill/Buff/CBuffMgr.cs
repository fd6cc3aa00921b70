/*
 * Keeps every live CBuff in one list. The CreateBuff overloads turn each request into per-target
 * AddBuff calls, which roll each buff's chance, refresh a buff the target already has, or create
 * and start a new one. Update ticks every buff each frame and drops those that have expired or
 * whose target has died or is gone; RemoveCreatureBuff and DestroyAll remove buffs without that
 * check.
 */
using System.Collections.Generic;
using UnityEngine;
using common;
using GameLogical.GameEnitity;

namespace GameLogical.GameSkill.Buff
{
    /// <summary>
    /// buff管理：按几率给生物加buff，每帧刷新，到时去掉
    /// </summary>
    public class CBuffMgr : AppUtility.Singleton<CBuffMgr>
    {
        protected List<CBuff> m_buffList = new List<CBuff>();

        public void Init()
        {
            // Clears buffs left from a previous battle before new ones are added.
            DestroyAll();
        }

        public void CreateBuff(SingleBuffCreateData data)
        {
            AddBuff(data.buffModuleID, data.buffRate, data.srcCreatureID, data.destCreatureID);
        }

        public void CreateBuff(RangeBuffCreateData data)
        {
            for (int i = 0; i < data.destCreatures.Count; i++)
            {
                AddBuff(data.buffModuleID, data.buffRate, data.srcCreatureID, data.destCreatures[i].GetId());
            }
        }

        public void CreateBuff(AllBuffCreatureData data)
        {
            for (int i = 0; i < data.destCreatures.Count; i++)
            {
                AddBuff(data.buffModuleID, data.buffRate, data.srcCreatureID, data.destCreatures[i].GetId());
            }
        }

        /// <summary>
        /// buffRate[i]为第i个buff的几率(百分比)，没有配几率的一定加上
        /// </summary>
        protected void AddBuff(List<int> buffList, List<int> buffRate, int srcCreatureID, int destCreatureID)
        {
            CCreature dest = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(destCreatureID);
            // Dead or missing targets get nothing, so no roll is made.
            if (dest == null || !dest.IsAlive())
            {
                return;
            }
            for (int i = 0; i < buffList.Count; i++)
            {
                // -1 表示没有buff
                if (buffList[i] == -1)
                {
                    continue;
                }
                // Random.Range with integers excludes 100, so the roll is 0 to 99: rate 30 passes
                // on rolls 0 to 29, which is 30 percent; rate 0 never passes and rate 100 always
                // does.
                if (i < buffRate.Count && Random.Range(0, 100) >= buffRate[i])
                {
                    continue;
                }
                BuffMoudleData moudleData = (BuffMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(buffList[i], CsvType.CSV_TYPE_BUFF);
                // The same buff ID on the same target is not stacked, even from another source:
                // its remaining time is reset and the new source is ignored.
                CBuff old = FindBuff(destCreatureID, moudleData.id);
                if (old != null)
                {
                    old.Refresh();
                    continue;
                }
                CBuff buff = new CBuff(moudleData, srcCreatureID, destCreatureID);
                m_buffList.Add(buff);
                buff.Start(dest);
            }
        }

        protected CBuff FindBuff(int destCreatureID, int buffId)
        {
            for (int i = 0; i < m_buffList.Count; i++)
            {
                // Matches on target and buff table ID only, and the first match is returned.
                if (m_buffList[i].m_destCreatureID == destCreatureID && m_buffList[i].m_moudleData.id == buffId)
                {
                    return m_buffList[i];
                }
            }
            return null;
        }

        public void Update(float deltaTime)
        {
            EnitityMgr enitityMgr = AppUtility.Singleton<EnitityMgr>.GetInstance();
            // Walking backwards keeps the indexes valid while buffs are removed.
            for (int i = m_buffList.Count - 1; i >= 0; i--)
            {
                CBuff buff = m_buffList[i];
                CCreature dest = enitityMgr.GetEnitity(buff.m_destCreatureID);
                if (dest == null || !buff.Update(dest, deltaTime))
                {
                    // A buff whose target no longer exists is ended with null, so only its effect
                    // is destroyed.
                    m_buffList.Remove(buff);
                    buff.End(dest);
                }
            }
        }

        /// <summary>
        /// 生物移除时去掉它身上的buff
        /// </summary>
        public void RemoveCreatureBuff(int creatureID)
        {
            for (int i = m_buffList.Count - 1; i >= 0; i--)
            {
                if (m_buffList[i].m_destCreatureID == creatureID)
                {
                    CBuff buff = m_buffList[i];
                    m_buffList.RemoveAt(i);
                    buff.End(null);
                }
            }
        }

        public void DestroyAll()
        {
            for (int i = 0; i < m_buffList.Count; i++)
            {
                m_buffList[i].End(null);
            }
            m_buffList.Clear();
        }
    }
}
