/*
 * Fills the gem tip panel used for both player and pet gems. Init caches the labels and the icon
 * holder under the root's stonePanel child. SetData reads the gem's row from the item CSV table
 * and writes the name, level and description, then lets TipsPanelUI.SetItemIcon set the icon. Init
 * must run first.
 */
using UnityEngine;
using common;

namespace GameLogical
{
    /// <summary>
    /// 宝石提示面板（玩家宝石、宠物宝石）
    /// </summary>
    public class TipsStonePanel
    {
        public UILabel m_name;          //宝石名字
        public UILabel m_level;         //宝石等级
        public UILabel m_describe;      //描述
        public Transform m_panelTran;   //panel组件
        public Transform m_InconTran;   //Icon

        /// <summary>
        /// 初始化面板
        /// </summary>
        public void Init(Transform root)
        {
            m_name = root.FindChild("stonePanel/name").GetComponent<UILabel>();
            m_level = root.FindChild("stonePanel/level").GetComponent<UILabel>();
            m_describe = root.FindChild("stonePanel/describe").GetComponent<UILabel>();
            m_panelTran = root.FindChild("stonePanel");
            m_InconTran = m_panelTran.FindChild("Icon");
        }

        /// <summary>
        /// 按宝石配置id设置信息
        /// </summary>
        public void SetData(int itemConfigId)
        {
            ItemMoudleData itemData = (ItemMoudleData)fileMgr.GetInstance().GetData(itemConfigId, CsvType.CSV_TYPE_ITEM);
            m_name.text = UICommon.colorString[itemData.quality - 1] + itemData.name;
            // The level is taken from the item's quality, so quality 3 shows "Lv3" and also colors
            // the name with colorString entry 2.
            m_level.text = "Lv" + itemData.quality;
            m_describe.text = itemData.describe;
            TipsPanelUI.SetItemIcon(m_InconTran, itemConfigId);
        }
    }
}
