/*
 * Holds one event notice from a server dictionary. With a null dictionary every field keeps its
 * default, and typeNames is still an empty list rather than null.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 活动公告
    /// </summary>
    public class NoticeDto : BassStruct
    {
        public string name;
        public string des;
        public int imageId;
        public int lvLimit;
        public string startDate;
        public string endDate;
        public int startTime;           //每日开始的整点
        public int endTime;
        public List<string> typeNames = new List<string>();

        public NoticeDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
