/*
 * Fills the pet tip panel from one pet config row. Init caches the labels and transforms under
 * "petPanel" once, and SetData must run after it for each pet shown. SetData first destroys every
 * object that it or the load callback created last time. It then fills camp, name, stars, stats,
 * the innate skill and up to six extra skill slots from the pet, skill and resource tables. The
 * pet model is requested from BundleMgr with LoadCreatureCallBack as its callback, which
 * instantiates the model under the pet slot, records it in m_created, shows the tip panel and
 * hides the loading page that SetData opened.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using common;
using MGResouce;

namespace GameLogical
{
    /// <summary>
    /// 伙伴信息面板
    /// </summary>
    public class TipsPetPanel
    {
        public UILabel m_name;
        public UILabel m_describe;
        
        private UILabel m_type;
        private UILabel m_drage;
        private UILabel m_grow;
        private UILabel m_recover;
        private Transform m_skill0;
        private Transform m_skill;
        private UILabel m_skillname;
        private UILabel m_skilldes;
        private UILabel m_skillcount;
        private Transform m_camp;
        public Transform m_star;
        public Transform m_panelTran;
        public Transform m_petparent;
        /// <summary>
        /// Every object instantiated for the current pet, including the model added by the
        /// callback; the next SetData destroys them all before building new ones.
        /// </summary>
        private List<GameObject> m_created = new List<GameObject>();

        public void Init(Transform root)
        {
            m_name = root.FindChild("petPanel/Pet/Camp/Name").GetComponent("UILabel") as UILabel;
            m_describe = root.FindChild("petPanel/Des/Des").GetComponent("UILabel") as UILabel;
            m_star = root.FindChild("petPanel/Pet/star");
            m_panelTran = root.FindChild("petPanel");
            m_type = root.FindChild("petPanel/Des/type").GetComponent<UILabel>();
            m_drage = root.FindChild("petPanel/Des/drage").GetComponent<UILabel>();
            m_grow = root.FindChild("petPanel/Des/grow").GetComponent<UILabel>();
            m_recover = root.FindChild("petPanel/Des/recove").GetComponent<UILabel>();
            m_skill0 = root.FindChild("petPanel/Skill/Skill0");
            m_skill = root.FindChild("petPanel/Skill/Skill");
            m_skillname = root.FindChild("petPanel/Skill/Skill0/Name").GetComponent<UILabel>();
            m_skilldes = root.FindChild("petPanel/Skill/Skill0/Des").GetComponent<UILabel>();
            m_skillcount = root.FindChild("petPanel/Skill/Num").GetComponent<UILabel>();
            m_camp = root.FindChild("petPanel/Pet/Camp");
            m_petparent=root.FindChild("petPanel/Pet/Pet");
            
        }

        public void SetData(int moudleId)
        {
            PetMoudleData moudleData = (PetMoudleData)fileMgr.GetInstance().GetData(moudleId, CsvType.CSV_TYPE_PET);
            foreach (GameObject go in m_created)
            {
                // Unity objects that are already destroyed compare equal to null, so they are
                // skipped here.
                if (go != null) UnityEngine.Object.Destroy(go);
            }
            m_created.Clear();

            // Camp 4 maps to the sprite UI_zhenying_005; any other camp value is appended to the
            // prefix, so camp 2 gives UI_zhenying_002.
            if (moudleData.camp != 4)
            {
                m_camp.FindChild("camp").GetComponent<UISprite>().spriteName = "UI_zhenying_00" + moudleData.camp;
            }
            else
            {

                m_camp.FindChild("camp").GetComponent<UISprite>().spriteName = "UI_zhenying_005";
            }
            
            m_name.text = moudleData.name;
            // This is string concatenation, so it always yields "quality001", and the next line
            // always yields "quality1001", whatever the pet.
            m_camp.FindChild("CampFrame").GetComponent<UISprite>().spriteName = "quality00" + 1;
            
            m_camp.FindChild("Sprite").GetComponent<UISprite>().spriteName = "quality100" + 1;

            ResourceMoudleData resload = (ResourceMoudleData)fileMgr.GetInstance().GetData(moudleData.resourceID, CsvType.CSV_TYPE_RESOUCE);

            // The loading page stays up until LoadCreatureCallBack hides it after the model has
            // been instantiated.
            gameGlobal.g_LoadingPage.show();
            LoadCreatureData preload = new LoadCreatureData();
            preload.fun = LoadCreatureCallBack;
            preload.packName = resload.packagePath;
            preload.name = resload.path;
            BundleMgr.Instance.LoadCharcter(preload);

            // Child Sprite i is shown when i is below grade, so grade 3 lights Sprite0 to Sprite2
            // and hides the rest.
            for (int i = 0; i < m_star.childCount; ++i)
            {
                if (moudleData.grade > i)
                    m_star.FindChild("Sprite"+i).gameObject.SetActive(true);
                else
                    m_star.FindChild("Sprite" + i).gameObject.SetActive(false);
            }
            // Shifts the star row right by 15 units for each missing star out of five, added to
            // its current local position; grade 3 moves it 30 units.
            m_star.localPosition += new Vector3(15 * (5 - moudleData.grade), 0, 0); 

            //类型
            m_type.text = moudleData.profession < 13 ? gameGlobal.GetStr(165) : gameGlobal.GetStr(166);

            //攻击基础锁定数
            m_drage.text = moudleData.attackLockCount.ToString();

            //成长
            if (moudleData.grow.Contains("#")) 
            {
                // A range such as "10#20" is shown as "10~20"; only the first two parts are used.
                string[] tempstr = moudleData.grow.Split('#');
                m_grow.text = tempstr[0] + "~" + tempstr[1];
            }
            else
            {
                m_grow.text = moudleData.grow;
            }
            //恢复
            m_recover.text = moudleData.addHpSeconds.ToString();
            //描述
            m_describe.text = moudleData.describe;

            //固有技能
            SkillMoudleData skillData = (SkillMoudleData)fileMgr.GetInstance().GetData(moudleData.FristSkill, CsvType.CSV_TYPE_SKILL);
            // The innate skill icon is copied from its icon template, parented under Skill0 at its
            // origin with unit scale, and has its UIButtonScale turned off.
            GameObject obj = UnityEngine.Object.Instantiate(gameGlobal.g_IconData.GetData(IconType.Skill, moudleData.FristSkill)) as GameObject;
            m_created.Add(obj);
            obj.transform.parent = m_skill0;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.GetComponent<UIButtonScale>().enabled = false;
            // The skill's strength indexes UICommon.colorString to pick the colour prefix for its
            // name.
            m_skill0.FindChild("Name").GetComponent<UILabel>().text = UICommon.colorString[skillData.strength] + skillData.name;
            m_skill0.FindChild("Des").GetComponent<UILabel>().text = skillData.describe;
            // The extra skill count shown is grade minus one, capped at 3: grade 2 gives "1", and
            // grade 5 gives "3".
            m_skillcount.text = moudleData.grade>=4 ? "3":(moudleData.grade-1).ToString();
           
            //技能
            string[] skilllist = moudleData.skills.Split('#');
            int index = 0;
            // A first entry of "-1" means the pet has no extra skills, which leaves index at 0 so
            // that all six slots are hidden below.
            if (skilllist[0] != "-1")
            {
                for (int i = 0; i < skilllist.Length; ++i)
                {
                    // Empty entries, such as the one left by a trailing '#', are skipped without
                    // counting; slot names follow the entry position i, so entry 0 goes to Skill1.
                    if (skilllist[i] == string.Empty) continue;
                    skillData = (SkillMoudleData)fileMgr.GetInstance().GetData(int.Parse(skilllist[i]), CsvType.CSV_TYPE_SKILL);
                    obj = gameGlobal.g_IconData.GetData(IconType.Skill, int.Parse(skilllist[i]));
                    GameObject skillInco = UnityEngine.Object.Instantiate(obj) as GameObject;
                    Debug.Log(skillInco.transform.FindChild("Icon").GetComponent<UISprite>().spriteName);
                    m_created.Add(skillInco);
                    skillInco.transform.parent = m_skill.FindChild("Skill" + (i + 1));
                    skillInco.transform.parent.gameObject.SetActive(true);
                    skillInco.transform.localPosition = Vector3.zero;
                    skillInco.transform.localScale = Vector3.one;
                    skillInco.transform.parent.FindChild("Label").GetComponent<UILabel>().text = UICommon.colorString[skillData.strength] + skillData.name;
                    skillInco.GetComponent<UIButtonScale>().enabled = false;
                    // The extra skill icons also lose their collider, unlike the innate skill
                    // icon.
                    skillInco.GetComponent<BoxCollider>().enabled = false;
                    index++;
                }
            }
            // Hides the unused slots from index up to Skill6; with skills "101#102", Skill1 and
            // Skill2 stay visible and Skill3 to Skill6 are hidden.
            for (; index < 6; index++)
            {
                m_skill.FindChild("Skill"+(index+1)).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// SetData hands this callback to BundleMgr. The loaded asset ob is instantiated, the
        /// collider on root/creature is turned off, and the copy is placed under the pet slot at
        /// local position (1,1,1) with unit scale.
        /// </summary>
        public void LoadCreatureCallBack(UnityEngine.Object ob, LoadCreatureData data)
        {
            GameObject objCreature = UnityEngine.Object.Instantiate(ob) as GameObject;
            objCreature.transform.FindChild("root/creature").collider.enabled=false;

            // Recorded here so that the next SetData destroys this model.
            m_created.Add(objCreature);
            objCreature.transform.parent = m_petparent;
            objCreature.transform.localScale = Vector3.one;
            objCreature.transform.localPosition = Vector3.one;

            // The tip panel is shown only now, after the model is in place, and the loading page
            // opened in SetData is closed.
            gameGlobal.g_tipPanelUI.show();
            gameGlobal.g_LoadingPage.hide();
        }

    }
}
