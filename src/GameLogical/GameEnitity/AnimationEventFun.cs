using UnityEngine;
using common;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 战斗中生物动作上的事件：打中、动作结束、死亡结束、放技能，转给实体管理
    /// (挂在生物的 root/creature 节点上，ob 为生物的根节点)
    /// </summary>
    public class AnimationEventFun : MonoBehaviour
    {
        public void Attack(string pa)
        {
            EventMessageFightStart data = new EventMessageFightStart();
            data.ob = gameObject.transform.parent.parent.gameObject;
            string[] parts = pa.Split('#');
            if (parts[0] != string.Empty)
            {
                data.audioName = parts[0];
            }
            if (parts[1] != string.Empty)
            {
                ResourceMoudleData resourceData = fileMgr.GetInstance().GetData(int.Parse(parts[1]), CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
                data.beEffectName = resourceData.path;
            }
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void AttackEnd()
        {
            EventMessageFightEnd data = new EventMessageFightEnd();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void DeathEnd()
        {
            EventMessageDeathEnd data = new EventMessageDeathEnd();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void SkillStart()
        {
            EventMessageSkillStart data = new EventMessageSkillStart();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void Skill()
        {
            EventMessageSkill data = new EventMessageSkill();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void SkillEnd()
        {
            EventMessageSkillEnd data = new EventMessageSkillEnd();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }
    }
}
