/*
 * Holds one piece of pet equipment from a server dictionary: its base stats, the current and next
 * strengthening values and cost, the rank-up stats and required item, and its gems in
 * mosaicItemList. A null dictionary leaves every number at 0 and the list empty.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 宠物身上的装备
    /// </summary>
    public class PetEquipmentDto : BassStruct
    {
        public string id;
        public int itemconfigId;
        public string itemName;
        public string newItemName;      //升品后的名字
        public int detailType;
        public int quality;
        public int lv;
        public int status;              //0未装备 1已装备
        public int hole;
        /// <summary>
        /// hole and nextHole are kept as received. Nothing here relates them to
        /// mosaicItemList.Count.
        /// </summary>
        public int nextHole;
        /// <summary>
        /// Initialized empty, so code reading the gems never meets null, even when parseData never
        /// ran.
        /// </summary>
        public List<MosaicItemDto> mosaicItemList = new List<MosaicItemDto>();

        //基础属性
        public int attack;
        public int hp;
        public int spell;

        //强化
        public int strongAttack;
        public int strongHp;
        public int strongSpell;
        public int curStrongAttack;
        public int curStrongHp;
        public int nextStrongAttack;
        public int nextStrongHp;
        public int strongUseGlod;
        public int requestStrongLv;

        //升品
        public int rankAttack;
        public int rankHp;
        public int rankSpell;
        public int nextRankAttack;
        public int nextRankHp;
        public int rainingDegreeGold;
        public int upgradeQualityItemId;
        public int upgradeQualityItemCount;

        public PetEquipmentDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
