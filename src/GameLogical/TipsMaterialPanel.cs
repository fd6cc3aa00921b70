/*
 * Fills the material and consumable tip panel. Init caches the labels and the icon holder found
 * under the root's materialPanel child, and SetData then reads the item row from the item CSV
 * table and writes the colored name, sell price and description, handing the icon to
 * TipsPanelUI.SetItemIcon. Init has to run before SetData, because SetData only uses the cached
 * fields.
 */
using UnityEngine;
using common;

namespace GameLogical
{
    /// <summary>
    /// 材料、消耗品提示面板
    /// </summary>
    public class TipsMaterialPanel
    {
        public UILabel m_name;          //物品名字
        public UILabel m_price;         //出售价格
        public UILabel m_describe;      //描述
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        /// <summary>
        /// 初始化面板
        /// </summary>
        public void Init(Transform root)
        {
            m_name = root.FindChild("materialPanel/name").GetComponent<UILabel>();
            m_price = root.FindChild("materialPanel/money").GetComponent<UILabel>();
            m_describe = root.FindChild("materialPanel/describe").GetComponent<UILabel>();
            m_panelTran = root.FindChild("materialPanel");
            m_InconTran = m_panelTran.FindChild("Icon");
        }

        /// <summary>
        /// 按物品配置id设置信息
        /// </summary>
        public void SetData(int itemConfigId)
        {
            ItemMoudleData itemData = (ItemMoudleData)fileMgr.GetInstance().GetData(itemConfigId, CsvType.CSV_TYPE_ITEM);
            // colorString is indexed by quality minus one, so quality 1 uses entry 0 and quality 3
            // uses entry 2.
            m_name.text = UICommon.colorString[itemData.quality - 1] + itemData.name;
            m_price.text = itemData.price.ToString();
            m_describe.text = itemData.describe;
            TipsPanelUI.SetItemIcon(m_InconTran, itemConfigId);
        }
    }
}
