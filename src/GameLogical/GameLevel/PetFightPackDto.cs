/*
 * Battle pet pack built from a key-value dictionary through the base parseData; both pet lists
 * start empty, so with a null dictionary they stay empty rather than null.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical.GameEnitity;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 出战宠物包
    /// </summary>
    public class PetFightPackDto : BassStruct
    {
        public string id;
        public int fightFlag;           //0 PVE 1 PVP
        public List<PetDto> petDtoList = new List<PetDto>();    //上阵
        public List<PetDto> sparePetList = new List<PetDto>();  //替补

        public PetFightPackDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
