/*
 * Holds one buff configuration record. Its constructor passes a non-null dictionary to
 * BassStruct's parseData; given null, every field keeps its default.
 */
using AppUtility;

namespace GameLogical
{
    public class BuffMoudleData : BassStruct
    {
        public int id;
        public string name;
        public int image;
        public int effectID;
        public string effectName;
        public int lastTime;
        public int deltaTime;
        public string argument;
        public int type;
        public int strength;
        public int hurtType;
        /// <summary>
        /// 生成Buff数据
        /// </summary>
        /// <param name="dic">Buff数据</param>
        public BuffMoudleData(System.Collections.Generic.Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
