/*
 * Fills the pet equipment tip panel from a PetEquipmentDto and its item config row. Init caches
 * the labels under "petWeaponPanel" and must run before SetData. SetData writes the name, level,
 * profession, up to two stat lines, type and description. It then replaces the icon under the Icon
 * slot and lays out up to four gem sockets, using GetGemVaule for the text of each socketed gem.
 * Stat lines follow a fixed priority list: each present stat fills the first empty label of
 * m_attack and m_huit, and stats beyond the second are not shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using common;
using GameLogical.GameEnitity;

namespace GameLogical
{
    /// <summary>
    /// 宠物装备提示面板
    /// </summary>
    public class TipsPetWeaponPanel
    {

        public UILabel m_name;          //宠物装备名字
        public UILabel m_strenght;      //使用等级
        public UILabel m_profession;    //职业
        public UILabel m_attack;        //攻击力
        public UILabel m_huit;          //暴击力
        public UILabel m_describe;      //描述
        public UILabel m_weaponType;    //物品类型
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        public void Init(Transform root)
        {
            m_name = root.FindChild("petWeaponPanel/name").GetComponent("UILabel") as UILabel;
            m_strenght = root.FindChild("petWeaponPanel/strenght").GetComponent("UILabel") as UILabel;
            m_profession = root.FindChild("petWeaponPanel/profession").GetComponent("UILabel") as UILabel;
            m_attack = root.FindChild("petWeaponPanel/attack").GetComponent("UILabel") as UILabel;
            m_huit = root.FindChild("petWeaponPanel/huit").GetComponent("UILabel") as UILabel;
            m_describe = root.FindChild("petWeaponPanel/describe").GetComponent("UILabel") as UILabel;
            m_weaponType = root.FindChild("petWeaponPanel/Type").GetComponent("UILabel") as UILabel;

            // The level title is overwritten with fixed text on every Init.
            root.FindChild("petWeaponPanel/strenghtTitle").GetComponent<UILabel>().text="使用等级:";
            m_panelTran = root.FindChild("petWeaponPanel");
            m_InconTran = m_panelTran.FindChild("Icon");
        }


        /// <summary>
        /// 设置宠物装备基本信息
        /// </summary>
        public void SetData(PetEquipmentDto itemDto) 
        {
            
            // itemconfigId keys the item table; the DTO supplies the per-instance values such as
            // level, enhancement bonuses, holes and gems.
            ItemMoudleData itemData = (ItemMoudleData)fileMgr.GetInstance().GetData(itemDto.itemconfigId, CsvType.CSV_TYPE_ITEM);
            // Quality is 1-based, so quality 1 uses colorString[0] as the colour prefix for the
            // name.
            this.m_name.text = UICommon.colorString[itemData.quality - 1] + itemData.name;
            this.m_strenght.text = "Lv" + itemDto.lv;
            this.m_profession.text = UICommon.professionString[itemData.pofessionType];
            
            
            // Both stat labels are cleared first; every check below treats an empty label as a
            // free slot.
            this.m_attack.text = string.Empty;
            this.m_huit.text = string.Empty;
            // The order of the checks sets priority: attack, crit, life, magic, water, fire,
            // earth, dark, light, wind. For example, attack 0, heavy 5, hp 100 and spell 20 put
            // crit 5 in m_attack and life 100 in m_huit, and magic is not shown.
            if (itemDto.attack != 0)
            {
                // The attack shown is the base plus the enhancement bonus: attack 50 with
                // strongAttack 10 shows 60. Life and magic add their strong bonus the same way.
                int attack = itemDto.attack + itemDto.strongAttack;
                if (this.m_attack.text == string.Empty)
                {
                    // [00ff00] is an NGUI colour tag that tints the value after it green.
                    this.m_attack.text = "攻  击：[00ff00]" + attack.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "攻  击：[00ff00]" + attack.ToString();
                }
            }
            // Crit counts as absent only when the config value is -1, so a crit of 0 still takes a
            // slot.
            if (itemData.heavy != -1)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "暴  击：[00ff00]" + itemData.heavy.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "暴  击：[00ff00]" + itemData.heavy.ToString();
                }
            }
            if (itemDto.hp != 0)
            {
                int hp = itemDto.hp + itemDto.strongHp;
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "生  命：[00ff00]" + hp.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "生  命：[00ff00]" + hp.ToString();
                }
            }
            if (itemDto.spell != 0)
            {
                int spell = itemDto.spell + itemDto.strongSpell;
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "魔  法：[00ff00]" + spell.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "魔  法：[00ff00]" + spell.ToString();
                }
            }
            // The element stats come from the item config row, not the DTO, so they carry no
            // enhancement bonus.
            if (itemData.water != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "水  属：[00ff00]" + itemData.water.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "水  属：[00ff00]" + itemData.water.ToString();
                }
            }
            if (itemData.fire != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "火  属：[00ff00]" + itemData.fire.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "火  属：[00ff00]" + itemData.fire.ToString();
                }
            }
            if (itemData.land != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "土  属：[00ff00]" + itemData.land.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "土  属：[00ff00]" + itemData.land.ToString();
                }
            }
            if (itemData.dark != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "暗  属：[00ff00]" + itemData.dark.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "暗  属：[00ff00]" + itemData.dark.ToString();
                }
            }
            if (itemData.light != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "光  属：[00ff00]" + itemData.light.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "光  属：[00ff00]" + itemData.light.ToString();
                }
            }
            if (itemData.wind != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "风  属：[00ff00]" + itemData.wind.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "风  属：[00ff00]" + itemData.wind.ToString();
                }
            }
            // detailType 2001 to 2004 each pick a string table entry; any other value leaves the
            // type label with whatever text it had before.
            switch (itemDto.detailType)
            {
                case 2001:
                    this.m_weaponType.text = gameGlobal.GetStr(311);
                    break;
                case 2002:
                    this.m_weaponType.text = gameGlobal.GetStr(308);
                    break;
                case 2003:
                    this.m_weaponType.text = gameGlobal.GetStr(309);
                    break;
                case 2004:
                    this.m_weaponType.text = gameGlobal.GetStr(310);
                    break;
                default:
                    break;
            }

            this.m_describe.text = itemData.describe;

            // Removes the previous icon. Unity's Destroy takes effect at the end of the frame, so
            // the old child still exists while the new one is added.
            if (m_InconTran.childCount != 0)
                UnityEngine.Object.Destroy(m_InconTran.GetChild(0).gameObject);
            string spriteName;
            UIAtlas atlas;
            // The icon lookup returns a template plus the atlas and sprite name for this item, and
            // both are applied to the copy's Sprite child.
            GameObject obj = gameGlobal.g_IconData.GetData(IconType.Item, itemDto.itemconfigId, out atlas, out spriteName);
            GameObject objTemp = UnityEngine.Object.Instantiate(obj) as GameObject;
            objTemp.transform.FindChild("Sprite").GetComponent<UISprite>().atlas=atlas;
            objTemp.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName=spriteName;

            UISprite temp = objTemp.transform.FindChild("Frame").GetComponent<UISprite>();
            // Quality 1 to 6 each select a frame sprite, with 5 and 6 sharing the orange frame;
            // any other quality keeps the template's frame.
            if (itemData.quality == 1)
            {
                temp.spriteName = "WriteFram";
            }
            else if (itemData.quality == 2)
            {
                temp.spriteName = "GreemFrame";
            }
            else if (itemData.quality == 3)
            {
                temp.spriteName = "BlueFrame";
            }
            else if (itemData.quality == 4)
            {
                temp.spriteName = "PurpleFrame";
            }
            else if (itemData.quality == 5)
            {
                temp.spriteName = "OrangeFrame";
            }
            else if (itemData.quality == 6)
            {
                temp.spriteName = "OrangeFrame";
            }
            objTemp.transform.parent = m_InconTran;
            objTemp.transform.localPosition = Vector3.zero;
            objTemp.transform.localScale = Vector3.one;
            
            //显示镶嵌槽
            List<MosaicItemDto> mosaicItemList = itemDto.mosaicItemList;
            // holeIndex walks mosaicItemList in step with the four sockets. A gem is matched only
            // when its 1-based seat equals the current socket, so the list must be in ascending
            // seat order for every gem to appear.
            int holeIndex = 0;
            // For example, hole 3 with gems at seats 1 and 3 shows a gem in socket 1, an empty
            // marker in socket 2 and a gem in socket 3, and hides socket 4.
            for (int indexIndex = 0; indexIndex < 4; ++indexIndex)
            {
                // Each open socket starts in the empty state, with "no" shown and Bound and label
                // hidden, and is switched to the filled state only when a gem matches it.
                if (indexIndex < itemDto.hole)
                {
                    m_panelTran.FindChild("xianqian/" + (indexIndex + 1)).gameObject.SetActive(true);
                    m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/Bound").gameObject.SetActive(false);
                    m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/no").gameObject.SetActive(true);
                    m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/label").gameObject.SetActive(false);
                    if (holeIndex < mosaicItemList.Count && indexIndex == (mosaicItemList[holeIndex].seat - 1))
                    {
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/Bound").gameObject.SetActive(true);
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/no").gameObject.SetActive(false);
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/label").gameObject.SetActive(true);
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/label").GetComponent<UILabel>().text = GetGemVaule(mosaicItemList[holeIndex].itemConfigId);
                        // itemData now holds the gem's row; the equipment row is no longer read
                        // after the frame was chosen.
                        itemData = (ItemMoudleData)fileMgr.GetInstance().GetData(mosaicItemList[holeIndex].itemConfigId, CsvType.CSV_TYPE_ITEM);
                        GameObject icon = gameGlobal.g_IconData.GetData(IconType.Item, itemData.ID, out atlas, out spriteName);
                        // The socket's Bound sprite takes the gem's atlas and sprite name from the
                        // icon lookup.
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/Bound").GetComponent<UISprite>().atlas = atlas;
                        this.m_panelTran.FindChild("xianqian/" + (indexIndex + 1) + "/Bound").GetComponent<UISprite>().spriteName = spriteName;
                        holeIndex++;
                    }

                }
                else
                {
                    // Sockets at or beyond the hole count are hidden entirely.
                    m_panelTran.FindChild("xianqian/" + (indexIndex + 1)).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Returns the socket text for a gem config id. A gem linked to a buff (buffer &gt; 0)
        /// shows that buff's name. Otherwise detalType 8001 to 8014 picks a fixed label followed by
        /// one field of the gem row; for example, 8001 with attack 30 gives the attack label plus
        /// "+30". Any other type returns an empty string.
        /// </summary>
        public string GetGemVaule(int GemID)
        {
            string str = string.Empty;
            ItemMoudleData mData = fileMgr.GetInstance().GetData(GemID, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            if (mData.buffer > 0)
            {
                BuffMoudleData bData = fileMgr.GetInstance().GetData(mData.buffer, CsvType.CSV_TYPE_BUFF) as BuffMoudleData;
                str = bData.name;
                return str;
            }
            switch (mData.detalType)
            {
                case 8001:
                    str = "攻击    [00ff00]+" + mData.attack;
                    break;
                case 8002:
                    str = "气血    [00ff00]+" + mData.blood;
                    break;
                case 8003:
                    str = "命中    [00ff00]+" + mData.isBind;
                    break;
                case 8004:
                    str = "暴击    [00ff00]+" + mData.heavy;
                    break;
                case 8005:
                    str = "闪避    [00ff00]+" + mData.dodge;
                    break;
                case 8006:
                    str = "水属    [00ff00]+" + mData.water;
                    break;
                case 8007:
                    str = "火属    [00ff00]+" + mData.fire;
                    break;
                case 8008:
                    str = "地属    [00ff00]+" + mData.land;
                    break;
                case 8009:
                    str = "暗属    [00ff00]+" + mData.dark;
                    break;
                case 8010:
                    str = "光属    [00ff00]+" + mData.light;
                    break;
                case 8011:
                    str = "减伤    [00ff00]+" + mData.blood;
                    break;
                case 8012:
                    str = "增加伤害    [00ff00]+" + mData.blood;
                    break;
                case 8013:
                    str = "复活加血    [00ff00]+" + mData.blood;
                    break;
                case 8014:
                    str = "气血    [00ff00]+" + mData.blood;
                    break;
                default:
                    break;
            }
            return str;
        }
    }
}
