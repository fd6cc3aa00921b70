/*
 * Spawns effect prefabs by resource table ID and destroys each one after its own lifetime:
 * PlayEffect instantiates, places and starts the effect and records it with a countdown, Update
 * counts down every frame, and DestroyAll clears them all at once, as Init does.
 */
using System.Collections.Generic;
using UnityEngine;
using common;

namespace GameLogical.GameSkill.Effect
{
    /// <summary>
    /// 战斗特效：按资源ID放出特效，到时删除
    /// </summary>
    public class EffectMgr : AppUtility.Singleton<EffectMgr>
    {
        // 特效默认存在的时间
        public const float EFFECT_TIME = 1f;

        class EffectItem
        {
            public GameObject ob;
            public float time;
        }

        private List<EffectItem> m_effectList = new List<EffectItem>();

        public void Init()
        {
            DestroyAll();
        }

        public GameObject PlayEffect(int resourceID, Transform parent, Vector3 pos)
        {
            return PlayEffect(resourceID, parent, pos, EFFECT_TIME);
        }

        /// <summary>
        /// 在parent下pos处(世界坐标)放特效，time秒后删除
        /// </summary>
        public GameObject PlayEffect(int resourceID, Transform parent, Vector3 pos, float time)
        {
            ResourceMoudleData res = (ResourceMoudleData)AppUtility.Singleton<fileMgr>.GetInstance().GetData(resourceID, CsvType.CSV_TYPE_RESOUCE);
            GameObject prefab = gameGlobal.g_rescoureMgr.GetGameObjectResource(res.path);
            GameObject ob = GameObject.Instantiate(prefab) as GameObject;
            // The parent is set before the position, and position is in world space, so pos is
            // kept whatever the parent's transform.
            ob.transform.parent = parent;
            ob.transform.position = pos;
            // The prefab needs a child named by gameGlobal.EFFECT_CREATURE with an animation clip
            // named effect.
            ob.transform.FindChild(gameGlobal.EFFECT_CREATURE).animation.Play("effect");

            EffectItem item = new EffectItem();
            item.ob = ob;
            item.time = time;
            m_effectList.Add(item);
            return ob;
        }

        public void Update(float deltaTime)
        {
            // Walking backwards means RemoveAt does not skip the next item.
            for (int i = m_effectList.Count - 1; i >= 0; i--)
            {
                m_effectList[i].time -= deltaTime;
                if (m_effectList[i].time <= 0)
                {
                    // The object may already be gone, for example destroyed by CBuff.End; Unity's
                    // null check also catches destroyed objects.
                    if (m_effectList[i].ob != null)
                    {
                        GameObject.Destroy(m_effectList[i].ob);
                    }
                    m_effectList.RemoveAt(i);
                }
            }
        }

        public void DestroyAll()
        {
            for (int i = 0; i < m_effectList.Count; i++)
            {
                if (m_effectList[i].ob != null)
                {
                    GameObject.Destroy(m_effectList[i].ob);
                }
            }
            m_effectList.Clear();
        }
    }
}
