/*
 * Fills the pet skill tip panel. Init caches the labels, the lock marker and the icon holder under
 * the root's petSkillPanel child. SetData reads the skill CSV row and writes the name colored by
 * strength, the level, the cooldown and the description, and shows the lock when isLock is true.
 * It then replaces the holder's icon with a new copy of the skill icon prefab, on which it sets
 * the atlas and sprite.
 */
using UnityEngine;
using common;

namespace GameLogical
{
    /// <summary>
    /// 宠物技能提示面板
    /// </summary>
    public class TipsPetSkillPanel
    {
        public UILabel m_name;      //技能名字
        public UILabel m_level;     //技能等级
        public UILabel m_coolDown;  //冷却时间
        public UILabel m_describe;  //描述
        public Transform m_lock;    //未开启标记
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        /// <summary>
        /// 初始化面板
        /// </summary>
        public void Init(Transform root)
        {
            m_name = root.FindChild("petSkillPanel/name").GetComponent<UILabel>();
            m_level = root.FindChild("petSkillPanel/level").GetComponent<UILabel>();
            m_coolDown = root.FindChild("petSkillPanel/coolDown").GetComponent<UILabel>();
            m_describe = root.FindChild("petSkillPanel/describe").GetComponent<UILabel>();
            m_lock = root.FindChild("petSkillPanel/lock");
            m_panelTran = root.FindChild("petSkillPanel");
            m_InconTran = m_panelTran.FindChild("Icon");
        }

        /// <summary>
        /// 设置宠物技能信息
        /// </summary>
        /// <param name="id">技能配置id</param>
        /// <param name="isLock">技能是否未开启</param>
        public void SetData(int id, bool isLock)
        {
            SkillMoudleData skillData = (SkillMoudleData)fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_SKILL);
            m_name.text = UICommon.colorString[skillData.strength - 1] + skillData.name;
            m_level.text = "lv." + skillData.level;
            // The cooldown shown is coolDown divided by 1000, and it always takes colorString
            // entry 1 instead of the strength color.
            m_coolDown.text = UICommon.colorString[1] + skillData.coolDown / 1000;
            m_describe.text = skillData.describe;
            m_lock.gameObject.SetActive(isLock);

            // Only the first child is removed, so the holder should never hold more than one
            // earlier icon. Unity's Object.Destroy is deferred until the end of the frame, so the
            // old child still counts in childCount during this call.
            if (m_InconTran.childCount != 0)
            {
                Object.Destroy(m_InconTran.GetChild(0).gameObject);
            }
            string spriteName;
            UIAtlas atlas;
            // GetData returns the prefab to copy and, through the out parameters, the atlas and
            // sprite name to apply to the copy's Icon sprite.
            GameObject obj = gameGlobal.g_IconData.GetData(IconType.Skill, id, out atlas, out spriteName);
            GameObject objTemp = Object.Instantiate(obj) as GameObject;
            UISprite sprite = objTemp.transform.FindChild("Icon").GetComponent<UISprite>();
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
            // Setting the parent keeps the world transform, so position and scale are reset
            // afterwards to center the icon in the holder at unit size.
            objTemp.transform.parent = m_InconTran;
            objTemp.transform.localPosition = Vector3.zero;
            objTemp.transform.localScale = Vector3.one;
        }
    }
}
