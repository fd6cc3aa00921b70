/*
 * Holds one player profession record with image, sex, description and two power-up strings. The
 * inherited parseData fills it from a non-null dictionary.
 */
using AppUtility;

namespace GameLogical
{
    public class PlayerMoudleData : BassStruct
    {    
        public int id; 
        public int professionID;
        public string professionName;
        public int imageID;
        public int sex;
        public string describe;
        public string PowerUp1;
        public string PowerUp2;
        /// <summary>
        /// 生成Player数据
        /// </summary>
        /// <param name="dic">player数据</param>
        public PlayerMoudleData(System.Collections.Generic.Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
