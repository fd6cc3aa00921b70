/*
 * Fills the player equipment tip panel from an ItemDto and its item config row; Init caches the
 * labels under "playerWeaponPanel" and must run before SetData. SetData writes the name, price,
 * required level, body part, up to two stat lines, type and description, then replaces the icon
 * under the Icon slot. Unlike the pet equipment panel, every stat comes from the config row alone,
 * with no enhancement bonus and no gem sockets.
 */
using System;
using UnityEngine;
using common;

namespace GameLogical
{
    /// <summary>
    /// 玩家装备提示面板
    /// </summary>
    public class TipsPlayerWeaponPanel
    {
        
        public UILabel m_name;          //装备名字
        public UILabel m_Level;         //等级要求
        public UILabel m_part;          //部位
        public UILabel m_attack;        //攻击力
        public UILabel m_huit;          //暴击力
        public UILabel m_price;         //价格
        public UILabel m_describe;      //描述
        public UILabel m_weaponType;    //物品类型
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        public void Init(Transform root)
        {
            m_name = root.FindChild("playerWeaponPanel/name").GetComponent("UILabel") as UILabel;
            m_Level = root.FindChild("playerWeaponPanel/level").GetComponent("UILabel") as UILabel;
            m_part = root.FindChild("playerWeaponPanel/part").GetComponent("UILabel") as UILabel;
            m_attack = root.FindChild("playerWeaponPanel/attack").GetComponent("UILabel") as UILabel;
            m_huit = root.FindChild("playerWeaponPanel/huit").GetComponent("UILabel") as UILabel;
            m_price = root.FindChild("playerWeaponPanel/money").GetComponent("UILabel") as UILabel;
            m_describe = root.FindChild("playerWeaponPanel/describe").GetComponent("UILabel") as UILabel;
            m_weaponType = root.FindChild("playerWeaponPanel/Type").GetComponent("UILabel") as UILabel;
            m_panelTran = root.FindChild("playerWeaponPanel");
            m_InconTran = m_panelTran.FindChild("Icon");
        }


        /// <summary>
        /// 设置玩家装备基本信息
        /// </summary>
        public void SetData(ItemDto itemDto)
        {
            
            // Price, part and stats come from the config row keyed by itemconfigId; only the level
            // requirement and the type switch read the DTO.
            ItemMoudleData itemData = (ItemMoudleData)fileMgr.GetInstance().GetData(itemDto.itemconfigId, CsvType.CSV_TYPE_ITEM);
            DictionaryData dicData = null;
            // Quality is 1-based, so quality 1 takes colorString[0] as the colour prefix.
            this.m_name.text = UICommon.colorString[itemData.quality - 1] + itemData.name;
            this.m_price.text = itemData.price.ToString();
            this.m_Level.text = itemDto.useLv.ToString();
            // detalType 1001, 1002 and 1003 map to dictionary entries 44, 43 and 45. Precondition:
            // any other type leaves dicData null, and reading dicData.str below then throws
            // NullReferenceException.
            if (itemData.detalType==1001)
            {
                dicData = (DictionaryData)fileMgr.GetInstance().GetData(44, CsvType.CSV_TYPE_DICTIONARY);

            }
            else if (itemData.detalType==1002)
            {
                dicData = (DictionaryData)fileMgr.GetInstance().GetData(43, CsvType.CSV_TYPE_DICTIONARY);
            }
            else if (itemData.detalType==1003)
            {
                dicData = (DictionaryData)fileMgr.GetInstance().GetData(45, CsvType.CSV_TYPE_DICTIONARY);
            }
            this.m_part.text = dicData.str;
            // Both stat lines are cleared so that each check below can treat an empty label as
            // free. The first present stat in the order attack, crit, life, magic, water, fire,
            // earth, dark, light, wind fills m_attack, the second fills m_huit, and the rest are
            // not shown.
            this.m_attack.text = string.Empty;
            this.m_huit.text = string.Empty;
            if (itemData.attack != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "攻  击：" + itemData.attack.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "攻  击：" + itemData.attack.ToString();
                }
            }
            // Crit counts as absent only at -1, while every other stat is skipped at 0. With
            // attack 40 and heavy 0, the lines read attack 40 and crit 0, even if blood is
            // nonzero.
            if (itemData.heavy != -1)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "暴  击：" + itemData.heavy.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "暴  击：" + itemData.heavy.ToString();
                }
            }
            if (itemData.blood != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "生  命：" + itemData.blood.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "生  命：" + itemData.blood.ToString();
                }
            }
            if (itemData.magic != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "魔  法：" + itemData.magic.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "魔  法：" + itemData.magic.ToString();
                }
            }
            if (itemData.water != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "水  属：" + itemData.water.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "水  属：" + itemData.water.ToString();
                }
            }
            if (itemData.fire != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "火  属：" + itemData.fire.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "火  属：" + itemData.fire.ToString();
                }
            }
            if (itemData.land != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "土  属：" + itemData.land.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "土  属：" + itemData.land.ToString();
                }
            }
            if (itemData.dark != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "暗  属：" + itemData.dark.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "暗  属：" + itemData.dark.ToString();
                }
            }
            if (itemData.light != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "光  属：" + itemData.light.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "光  属：" + itemData.light.ToString();
                }
            }
            if (itemData.wind != 0)
            {
                if (this.m_attack.text == string.Empty)
                {
                    this.m_attack.text = "风  属：" + itemData.wind.ToString();
                }
                else if (this.m_huit.text == string.Empty)
                {
                    this.m_huit.text = "风  属：" + itemData.wind.ToString();
                }
            }
            // These are the same 1001 to 1003 codes as the part lookup, but here they are read
            // from the DTO and resolved through gameGlobal.GetStr with the same ids; other values
            // keep the previous type text.
            switch (itemDto.detailType)
            {
                case 1001:
                    this.m_weaponType.text = gameGlobal.GetStr(44);
                    break;
                case 1002:
                    this.m_weaponType.text = gameGlobal.GetStr(43);
                    break;
                case 1003:
                    this.m_weaponType.text = gameGlobal.GetStr(45);
                    break;
                default:
                    break;
            }

            this.m_describe.text = itemData.describe;

            // Destroys the previous icon before the new one is added; Destroy is deferred to the
            // end of the frame.
            if (m_InconTran.childCount != 0)
                UnityEngine.Object.Destroy(m_InconTran.GetChild(0).gameObject);
            string spriteName;
            UIAtlas atlas;
            GameObject obj = gameGlobal.g_IconData.GetData(IconType.Item, itemDto.itemconfigId, out atlas, out spriteName);
            // The item's icon template is copied and placed under the Icon slot at its origin with
            // unit scale.
            GameObject objTemp = UnityEngine.Object.Instantiate(obj) as GameObject;
            objTemp.transform.parent = m_InconTran;
            objTemp.transform.localPosition = Vector3.zero;
            objTemp.transform.localScale = Vector3.one;
        }
  
    }
}
