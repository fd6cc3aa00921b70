/*
 * Data types for the pet hall. PetBaseDto is one recruitable pet, built from a key-value
 * dictionary through parseData, with a null dictionary leaving the defaults. RefreashPet is the
 * request to refresh the recruit list.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.Building
{
    /// <summary>
    /// 宠物馆中可招募的宠物（宠物配置）
    /// </summary>
    public class PetBaseDto : BassStruct
    {
        public int id;                  //宠物配置id
        public string name;
        public int imageId;
        public int professionId;
        public int quality;
        public int starLv;
        public int seat;                //在招募列表中的位置，从1开始

        public PetBaseDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }

    /// <summary>
    /// 刷新招募宠物请求
    /// </summary>
    public class RefreashPet : BassStruct
    {
        public int type;
        public int count;
    }
}
