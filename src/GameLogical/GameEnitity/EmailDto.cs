/*
 * Mail and attachment records filled from a server dictionary by parseData; a null dictionary
 * leaves every field at its default.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// 邮件
    /// </summary>
    public class EmailDto : BassStruct
    {
        public string id;
        public string title;
        public string content;
        public string createDate;
        public int isRead;              //0未读
        /// <summary>
        /// Starts empty, so a mail without attachments still has a usable list.
        /// </summary>
        public List<AffixDto> affixList = new List<AffixDto>();

        public EmailDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 邮件附件
    /// </summary>
    public class AffixDto : BassStruct
    {
        public int type;                //1金币 2宠物 3物品 4代币 5经验
        public int configId;
        public int value;

        /// <summary>
        /// A null dictionary skips parsing, so type, configId and value stay 0.
        /// </summary>
        public AffixDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
