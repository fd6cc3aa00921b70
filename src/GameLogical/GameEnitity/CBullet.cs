/*
 * Homing projectile managed as a creature. CreateRender places an optional effect object at the
 * start position. Each Update moves a world-space position toward the target's render object at
 * SPEED units per second. On arrival, Hit damages the target when the shooter still exists and is
 * its enemy, requests the bullet's buff, and plays the end effect if one is set. IsEnd reports
 * when the bullet has hit or lost its target, and from then on Update does nothing.
 */
using UnityEngine;
using common;
using GameLogical.GameSkill.Buff;
using GameLogical.GameSkill.Effect;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 技能子弹：从发射点飞向目标，打中后造成伤害、附加buff、放击中特效
    /// </summary>
    public class CBullet : CCreature
    {
        // 飞行速度(每秒)
        public const float SPEED = 120f;

        public BulletData m_bulletData;

        /// <summary>
        /// Tracked separately from the render object, so the bullet still flies when it has no
        /// effect to show.
        /// </summary>
        protected Vector3 m_worldPos;

        protected bool m_isEnd;

        public override void CreateRender(Transform parent)
        {
            m_worldPos = m_bulletData.pos;
            // -1 means no flight effect, and the bullet then moves with no visible object.
            if (m_bulletData.effectID != -1)
            {
                ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_bulletData.effectID, CsvType.CSV_TYPE_RESOUCE);
                GameObject prefab = gameGlobal.g_rescoureMgr.GetGameObjectResource(res.path);
                m_renderObject = GameObject.Instantiate(prefab) as GameObject;
                m_renderObject.name = "bullet" + id;
                m_renderObject.transform.parent = parent;
                m_renderObject.transform.position = m_worldPos;
            }
        }

        public bool IsEnd()
        {
            return m_isEnd;
        }

        public override void Update(float deltaTime)
        {
            if (m_isEnd)
            {
                return;
            }
            CCreature dest = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_bulletData.destID);
            // If the target is gone or has no render object, the bullet ends with no damage and no
            // buff.
            if (dest == null || dest.GetRenderObject() == null)
            {
                m_isEnd = true;
                return;
            }
            // The target's position is read every frame, so the bullet follows a moving target.
            Vector3 destPos = dest.GetRenderObject().transform.position;
            Vector3 dir = destPos - m_worldPos;
            float step = SPEED * deltaTime;
            // Arrives when the remaining distance fits in one step. At 60 fps the step is 2 units,
            // so from 1.5 away it lands this frame.
            if (dir.magnitude <= step)
            {
                m_worldPos = destPos;
                Hit(dest);
            }
            else
            {
                m_worldPos += dir.normalized * step;
            }
            if (m_renderObject != null)
            {
                m_renderObject.transform.position = m_worldPos;
            }
        }

        protected void Hit(CCreature dest)
        {
            m_isEnd = true;
            CCreature src = AppUtility.Singleton<EnitityMgr>.GetInstance().GetEnitity(m_bulletData.scrID);
            // The shooter is looked up at impact, so damage uses its attack at that moment; if it
            // has been removed, no damage is dealt.
            if (src != null && src.IsEnemy(dest))
            {
                dest.BeAttack(src.GetAttack(), src);
            }

            // The buff request goes out even when no damage was dealt, carrying the bullet's buff
            // id and rate.
            SingleBuffCreateData buffData = new SingleBuffCreateData();
            buffData.buffModuleID = m_bulletData.buffID;
            buffData.buffRate = m_bulletData.buffRate;
            buffData.srcCreatureID = m_bulletData.scrID;
            buffData.destCreatureID = dest.GetId();
            buffData.rangeType = BuffRangeType.BUFF_RANGE_SINGLE;
            AppUtility.Singleton<CBuffMgr>.GetInstance().CreateBuff(buffData);

            if (m_bulletData.effectEndID != -1)
            {
                // The end effect is parented to the target's render object at that object's
                // position.
                AppUtility.Singleton<EffectMgr>.GetInstance().PlayEffect(m_bulletData.effectEndID, dest.GetRenderObject().transform, dest.GetRenderObject().transform.position);
            }
        }
    }
}
