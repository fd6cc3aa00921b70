/*
 * Holds one resource record with three path and name pairs. The inherited parseData sets them when
 * the dictionary is not null; otherwise they stay null.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class ResourceMoudleData : BassStruct 
    {
        public int ID;
        public string path;
        public string name;
        public string headPath;
        public string headName;
        public string packagePath;
        /// <summary>
        /// 生成资源数据
        /// </summary>
        /// <param name="dic">资源数据</param>
        public ResourceMoudleData(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
