/*
 * Describes a level to fight as nested lists: a LevelDto holds its waves as PointNpcDto, and each
 * wave holds its monsters as NpcDto. Scalar fields come from the inherited parseData, while the
 * two lists are built empty and filled one item at a time by message handling.
 */
using System.Collections.Generic;
using AppUtility;

namespace GameLogical.GameLevel
{
    /// <summary>
    /// 要打的关卡
    /// </summary>
    public class LevelDto : BassStruct
    {
        public int id;
        public int imageId;
        public int cityHp;
        public int girlCount;
        public int changePetCount;      //剩余换宠次数
        public int star;
        public string taskId;
        //每一波怪物，由消息处理逐个加入
        public List<PointNpcDto> npcs;

        public LevelDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
            // Assigned after parseData, so npcs always starts empty and replaces anything
            // parseData set. GameLevelMgr.LoadLevel takes npcs.Count as the wave total.
            npcs = new List<PointNpcDto>();
        }
    }

    /// <summary>
    /// 关卡中的一波怪物
    /// </summary>
    public class PointNpcDto : BassStruct
    {
        //这一波的怪物，由消息处理逐个加入
        public List<NpcDto> npcList;

        public PointNpcDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
            // Same pattern: reset to an empty list after parsing.
            npcList = new List<NpcDto>();
        }
    }

    /// <summary>
    /// 一个怪物
    /// </summary>
    public class NpcDto : BassStruct
    {
        public int npcId;               //怪物配置id
        public int rewardId;
        public int lastHp;

        public NpcDto(Dictionary<string, object> dic)
        {
            if (dic != null)
            {
                parseData(dic);
            }
        }
    }
}
