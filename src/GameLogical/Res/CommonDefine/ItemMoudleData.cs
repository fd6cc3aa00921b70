/*
 * Holds one item configuration record covering stats, element values, sale, stacking and binding
 * fields. It also has a nested ItemSubType enum with explicit values 1 to 8.
 */
using AppUtility;

namespace GameLogical
{
    public class ItemMoudleData : BassStruct
    {
        /// <summary>
        /// Values are fixed explicitly, so an integer cast of a member always yields the same code
        /// from 1 to 8.
        /// </summary>
        public enum ItemSubType
        {
            subType_WeaponsID = 1,      // 主角装备
            subType_PetEgg = 2,         // 宠物蛋
            subType_ItemID = 3,         // 道具
            subType_PowerItemID = 4,    // 体力道具
            subType_CollectionID = 5,   // 收集材料
            subType_QuestionID = 6,     // 任务物品
            subType_RefineStone = 7,    // 精炼石
            subType_GemStone = 8,       // 宝石
        }
        public int ID;
        public int imageID;
        public int changeIconID;
        public int levelUpID;
        public string name;
        public string describe;
        public int type;
        public int detalType;
        public int useType;
        public int quality;
        public int pofessionType;
        public int levelType;
        public int levelUpType;
        public int buffer;
        public int saleType;
        public int price;
        public int stackSum;
        public int dropID;
        public int skillID;
        public int fightType;
        public int attack;
        public int blood;
        public int magic;
        public int heavy;
        public int dodge;
        public int water;
        public int fire;
        public int land;
        public int dark;
        public int light;
        public int wind;
        public int coolDown;
        public int isBind;
        public int precision;
        /// <summary>
        /// 生成物品数据
        /// </summary>
        /// <param name="dic">物品数据</param>
        public ItemMoudleData(System.Collections.Generic.Dictionary<string, object> dic)
        {
            // Only a non-null dictionary reaches the inherited parseData. With null, every int
            // stays 0 and every string stays null.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
