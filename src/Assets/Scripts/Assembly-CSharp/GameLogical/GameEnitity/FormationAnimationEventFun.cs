/*
 * Turns animation events on a formation model into fight messages for the entity manager. Each
 * handler builds one message whose ob is this object's grandparent, so the model must sit two
 * levels below the entity root the manager tracks. The attack-end and skill-end handlers also put
 * the legacy animation back into a looping "stand" before they report the end.
 */
using System;
using UnityEngine;

namespace GameLogical.GameEnitity
{
    public class FormationAnimationEventFun : MonoBehaviour
    {

        /// <summary>
        /// pa holds two '#'-separated fields: an audio name, then a resource table id for the hit
        /// effect. For example, "hit#1001" sets audioName to "hit" and beEffectName to the path of
        /// resource row 1001, while "hit#" sets only the audio. pa needs at least one '#', or
        /// parts[1] is out of range.
        /// </summary>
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
                ResourceMoudleData resourceData = (common.fileMgr.GetInstance().GetData(int.Parse(parts[1]), common.CsvType.CSV_TYPE_RESOUCE)) as ResourceMoudleData;
                data.beEffectName = resourceData.path;
            }
            EnitityMgr.GetInstance().OnMessage(data);
        }

        public void AttackEnd()
        {
            animation.wrapMode = WrapMode.Loop;
            animation.Play("stand");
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
            animation.wrapMode = WrapMode.Loop;
            animation.Play("stand");
            EventMessageSkillEnd data = new EventMessageSkillEnd();
            data.ob = gameObject.transform.parent.parent.gameObject;
            EnitityMgr.GetInstance().OnMessage(data);
        }
    }
}
