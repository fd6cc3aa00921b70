/*
 * Holds data built from a server dictionary. CheckDto turns its nested resourcesList into
 * RewardDto entries, and then both types pass the dictionary to parseData from BassStruct.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;

namespace GameLogical
{
    public class CheckDto : BassStruct
    {
        public int checkDay; 
        public string checkDate;
        public int dayCheckGold;
        public List<RewardDto> resourcesList = new List<RewardDto>();
        public CheckDto(Dictionary<string, object> dic)
        {
            // A null dictionary leaves an empty list and default fields.
            resourcesList = new List<RewardDto>();

            if (dic != null)
            {
                if (dic.ContainsKey("resourcesList") && dic["resourcesList"] != null)
                {
                    // The value must be a List<object>, or itemListDic is null and Count throws;
                    // each element is cast directly to a dictionary, so any other element type
                    // throws.
                    List<object> itemListDic = dic["resourcesList"] as List<object>;
                    for (int i = 0; i < itemListDic.Count; i++)
                    {
                        RewardDto item = new RewardDto((Dictionary<string, object>)itemListDic[i]);
                        resourcesList.Add(item);
                    }
                }   
      
                parseData(dic);
            } 
        } 
    } 

    public class RewardDto : BassStruct
    {  
        public int day;
        public int type;
        public int param;

        public RewardDto(Dictionary<string, object> dic)
        {

            if (dic != null)
            {

                parseData(dic);
            }
        }
    }


    

    
}
