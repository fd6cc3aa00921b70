/*
 * Holds liveness panel data parsed from a server dictionary. LivenessDto builds activeDtoList and
 * rewardList from nested lists and then passes the dictionary to parseData; ActiveGetRewardDto and
 * ActiveDto only call parseData. LivenessScr reads rewardType as a box threshold and state as the
 * box's claim status, and LivenessItem reads ActiveDto state and dateType.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;


namespace GameLogical
{
    public class LivenessDto : BassStruct
    {
        public List<ActiveDto> activeDtoList;
        public int currentActive;
        public int totalActive;
        public List<ActiveGetRewardDto> rewardList;

        public LivenessDto(Dictionary<string, object> dic)
        {
            // The lists are always created, so a null dictionary or a missing key yields empty
            // lists, not null.
            activeDtoList = new List<ActiveDto>();
            rewardList = new List<ActiveGetRewardDto>();

           
            // A value that is not a List<object> also yields null and skips the loop; each element
            // must be a dictionary or the cast throws.
            List<object> itemListDic = (dic != null && dic.ContainsKey("activeDtoList")) ? dic["activeDtoList"] as List<object> : null;
            for (int i = 0; itemListDic != null && i < itemListDic.Count; i++)
            {
                ActiveDto item = new ActiveDto((Dictionary<string, object>)itemListDic[i]);
                activeDtoList.Add(item);
            }


            List<object> rlistDic = (dic != null && dic.ContainsKey("rewardList")) ? dic["rewardList"] as List<object> : null;
            for (int i = 0; rlistDic != null && i < rlistDic.Count; i++)
            {
                ActiveGetRewardDto item = new ActiveGetRewardDto((Dictionary<string, object>)rlistDic[i]);
                rewardList.Add(item);
            }

            // parseData runs only after both lists are filled.
            if (dic != null)
            {
                parseData(dic);
            }   
        }
    }

     

    public class ActiveGetRewardDto : BassStruct
    {
        /// <summary>
        /// Compared with currentActive in LivenessScr and sent back as needActive when the box is
        /// claimed.
        /// </summary>
        public int rewardType;
        /// <summary>
        /// 1 marks a claimable box; 2 makes a click show tip 175.
        /// </summary>
        public int state;
        public int type;
        public int value;

        public ActiveGetRewardDto(Dictionary<string, object> dic)
        {
             
            if (dic != null)
            {
               
                parseData(dic);
            }
        }
    }


    public class ActiveDto : BassStruct
    {

        public int id;

        public string activeName;

        public int completeCount;

        public int canCount;
        ////可完成次数

        public int active;
        ////活跃度值

        public string dateType;

        /// <summary>
        /// 1 tints the row's labels with a color tag; 0 shows them plain.
        /// </summary>
        public int state;

        public ActiveDto(Dictionary<string, object> dic)
        {

            if (dic != null)
            {

                parseData(dic);
            }
        }

    }


}
