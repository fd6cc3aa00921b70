/*
 * Fills a skill tip panel with one skill's details. Init must run first: it looks up the labels
 * and transforms under the panel's "playerSkillPanel" child, and SetData then writes into them.
 * SetData reads the skill's row from the skill table by id, sets the text fields, and swaps in a
 * freshly built icon under the Icon transform.
 */
using System;
using UnityEngine;
using common;

namespace GameLogical
{
    /// <summary>
    /// 玩家技能提示面板
    /// </summary>
    public class TipsPlayerSkillPanel
    {
        public UILabel m_name;      //技能名字
        public UILabel m_level;     //技能等级
        public UILabel m_element;   //元素 暂时没用
        public UILabel m_coolDown;  //冷却时间
        public UILabel m_bule;      //蓝 
        public UILabel m_red;       //红
        public UILabel m_green;     //绿
        public UILabel m_describe;  //描述
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        /// <summary>
        /// 初始化面板
        /// </summary>
        /// <param name="root"></param>
        public void Init(Transform root)
        {

           // Each lookup uses a path relative to root, so Init depends on that exact child
           // hierarchy.
           m_name = root.FindChild("playerSkillPanel/name").GetComponent("UILabel") as UILabel;
           m_level = root.FindChild("playerSkillPanel/level").GetComponent("UILabel") as UILabel;
           m_bule = root.FindChild("playerSkillPanel/bule").GetComponent("UILabel") as UILabel;
           m_red = root.FindChild("playerSkillPanel/red").GetComponent("UILabel") as UILabel;
           m_green = root.FindChild("playerSkillPanel/green").GetComponent("UILabel") as UILabel;
           m_coolDown = root.FindChild("playerSkillPanel/coolDown").GetComponent("UILabel") as UILabel;
           m_element = root.FindChild("playerSkillPanel/element").GetComponent("UILabel") as UILabel;
           m_describe = root.FindChild("playerSkillPanel/describe").GetComponent("UILabel") as UILabel;
           m_panelTran = root.FindChild("playerSkillPanel");
           m_InconTran = m_panelTran.FindChild("Icon");
        }
        
        /// <summary>
        /// 设置玩家技能基本信息
        /// </summary>
        /// <param name="id"></param>
        public void SetData(int id)
        {
            // The skill row is cast straight to SkillMoudleData, so the id must exist in the skill
            // table.
            SkillMoudleData skillData = (SkillMoudleData)fileMgr.GetInstance().GetData(id, CsvType.CSV_TYPE_SKILL);
            
            // The strength value picks a colour prefix, starting from 1; strength 1 uses
            // colorString[0] and strength 3 uses colorString[2].
            this.m_name.text = UICommon.colorString[skillData.strength-1] + skillData.name;
            this.m_level.text = "lv."+skillData.level;
            this.m_coolDown.text = UICommon.colorString[1]+skillData.coolDown/1000;
            this.m_describe.text = skillData.describe;

            // Only the first child is removed, which keeps one icon under the slot across repeated
            // calls. Unity's Destroy takes effect later, at the end of the frame.
            if (m_InconTran.childCount != 0)
                UnityEngine.Object.Destroy(m_InconTran.GetChild(0).gameObject);
            string spriteName;
            UIAtlas atlas;
            
            GameObject obj = gameGlobal.g_IconData.GetData(IconType.Skill, id,out atlas, out spriteName);
            GameObject objTemp = UnityEngine.Object.Instantiate(obj) as GameObject;
            UISprite sprite = objTemp.transform.FindChild("Icon").GetComponent("UISprite") as UISprite;
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
            // Setting the parent keeps the world transform, so the local position and scale are
            // reset afterwards to fit the slot.
            objTemp.transform.parent = m_InconTran;
            objTemp.transform.localPosition = Vector3.zero;
            objTemp.transform.localScale = Vector3.one;
        }

   
    }
}
