/*
 * Reads PVE data from a key/value dictionary: reward and count fields, dropped item ids, dropped
 * pets and unlocked point ids. The three list keys are copied by hand before the whole dictionary
 * goes to the inherited parseData.
 */
using System.Collections.Generic;
using AppUtility;
using GameLogical.GameEnitity;


namespace GameLogical
{
    public class PVEInfoDto : BassStruct
    {
        public List<PetDto> petDtoList;
        /// <summary>
        /// Initialised here so both drop lists are empty rather than null when their keys are
        /// missing or the dictionary is null.
        /// </summary>
        public List<int> dropItemList = new List<int>();
        public List<PetBaseInfoDto> dropPetList = new List<PetBaseInfoDto>();
        /// <summary>
        /// Unlike the drop lists, stays null unless the unLockPointList key is present.
        /// </summary>
        public List<int> unLockPointList;
        /// <summary>
        /// Starts at -1, which is what remains when the dictionary is null.
        /// </summary>
        public int pointConfigId = -1;
        public int starAssess;
        public int isDropBox;
        public int isIntoPack;
        public int openEvent;
        public int rewardGold;
        public int rewardPlayeExp;
        public int rewardPetExp;
        public int fightCount;
        public int loseCount;

        public PVEInfoDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                if (dic.ContainsKey("dropItemList"))
                {
                    List<object> itemList = dic["dropItemList"] as List<object>;
                    for (int i = 0; i < itemList.Count; i++)
                    {
                        // Unboxing needs each element to be a boxed int; any other numeric type
                        // throws InvalidCastException.
                        dropItemList.Add((int)itemList[i]);
                    }
                }
                if (dic.ContainsKey("dropPetList"))
                {
                    List<object> pevList = dic["dropPetList"] as List<object>;
                    for (int i = 0; i < pevList.Count; i++)
                    {
                        PetBaseInfoDto petBaseInfoDto = new PetBaseInfoDto((Dictionary<string, object>)pevList[i]);
                        dropPetList.Add(petBaseInfoDto);
                    }
                }

                if (dic.ContainsKey("unLockPointList"))
                {
                    List<object> pointList = dic["unLockPointList"] as List<object>;
                    unLockPointList = new List<int>();
                    int pointId;
                    for (int i = 0; i < pointList.Count; i++)
                    {
                        pointId = (int)pointList[i];
                        unLockPointList.Add(pointId);
                    }
                }
                parseData(dic);
            }
        }
    }
}
