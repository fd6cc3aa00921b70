/*
 * Holds one dialogue line record with category, text, speaker name, portrait id and portrait
 * position. The inherited parseData sets these fields when the dictionary is not null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class TalkMoudleDate : BassStruct
    {
        public int ID;              // 说话ID
        public int type;            // 说话分类
        public string talkString;   // 说话内容
        public string npcName;      // npc名字
        public int npcResId;        // npc头像图片的ID
        public int talkerType;      // 说话标记
        public int headIcon;        // 对话时头像图片的位置

        /// <summary>
        /// 生成对话数据
        /// </summary>
        /// <param name="dic">对话数据</param>
        public TalkMoudleDate(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
