/*
 * Holds one task configuration record. The constructor first creates every list field. It then
 * copies the four talk-id lists and the dropItem string list out of the dictionary by hand,
 * converting each element. Only after that does it pass the same dictionary to the inherited
 * parseData. A null dictionary returns early, leaving empty lists and every other field at its
 * default.
 */
using AppUtility;
using System.Collections.Generic;

namespace GameLogical
{
    public class TaskMoudleData : BassStruct
    {
        public int id;

        public string taskName; 
        public int taskType;    
        public int forTaskId;   
        public int backTaskId;  
        public int needLv;      
        public int taskLevelId; 
        public int needItemId;  
        public int needItemCount; 
        public int getItemId;  
        public int getItemCount;
        public int enTaskType;
        public int needObId;        
        public int needObCount; 
        public int npcLevel;    
        public string npcResId;    
        public int npcMonId;   
        public int isDropTaskItem;             
        public List<string> dropItem;//ItemID=i_i_i;CanNum=i;ChanceNum=i      

        public int ensureTaskLevelId;         
        public int taskAwardId;               
        public List<int> setTaskTalkId; // 接任务时弹出的对话
        public List<int> attackNpcTalkId;
        public List<int> unfilTaskTalkId;
        public List<int> filTaskTalkId;

        public int taskInfoId;
        public int getTaskId;
        public int taskObId;

        public TaskMoudleData(Dictionary<string, object> dic)
        {
            setTaskTalkId = new List<int>();
            attackNpcTalkId = new List<int>();
            unfilTaskTalkId = new List<int>();
            filTaskTalkId = new List<int>();
            dropItem = new List<string>();
            if (dic == null)
            {
                return;
            }
            // The dictionary indexer throws KeyNotFoundException when a key is absent, so all five
            // list keys must be present. A value that is not a List<object> makes as return null,
            // and that list stays empty.
            List<object> zeroTmp = dic["setTaskTalkId"] as List<object>;
            if (zeroTmp != null)
            {
                for (int oi = 0; oi < zeroTmp.Count; oi++)
                {
                    // Unboxing with (int) needs each element to be a boxed int exactly. A boxed
                    // long or double throws InvalidCastException.
                    int taskTalkIdTmp = (int)zeroTmp[oi];
                    setTaskTalkId.Add(taskTalkIdTmp);
                }
            }
            zeroTmp = dic["attackNpcTalkId"] as List<object>;
            if (zeroTmp != null)
            {
                for (int oi = 0; oi < zeroTmp.Count; oi++)
                {
                    int ii = (int)zeroTmp[oi];
                    // Only attackNpcTalkId drops -1 entries, so [3, -1, 7] becomes [3, 7]. The
                    // other talk lists keep every value.
                    if (ii != -1)
                    {
                        attackNpcTalkId.Add(ii);
                    }
                }
            }
            zeroTmp = dic["unfilTaskTalkId"] as List<object>;
            if (zeroTmp != null)
            {
                for (int oi = 0; oi < zeroTmp.Count; oi++)
                {
                    int taskTalkIdTmp = (int)zeroTmp[oi];
                    unfilTaskTalkId.Add(taskTalkIdTmp);
                }
            }
            zeroTmp = dic["filTaskTalkId"] as List<object>;
            if (zeroTmp != null)
            {
                for (int oi = 0; oi < zeroTmp.Count; oi++)
                {
                    int taskTalkIdTmp = (int)zeroTmp[oi];
                    filTaskTalkId.Add(taskTalkIdTmp);
                }
            }
            zeroTmp = dic["dropItem"] as List<object>;
            if (zeroTmp != null)
            {
                for (int oi = 0; oi < zeroTmp.Count; oi++)
                {
                    // dropItem entries are kept as raw strings. An element that is not a string
                    // throws InvalidCastException, while a null element is added as null.
                    string itemStrTmp = (string)zeroTmp[oi];
                    dropItem.Add(itemStrTmp);
                }
            }
            
            
            // The early return above means dic is always non-null at this point, so parseData
            // always runs once the lists are filled.
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
