/*
 * Holds another player's fighting pet summary, filled by field name from a server dictionary
 * through parseData.
 */
using System.Collections.Generic;
using AppUtility;

/// <summary>
/// 其他玩家的出战宠物
/// </summary>
public class FightPetBaseInfo : BassStruct
{
    public int petBaseId;           //宠物配置id
    public int lv;
    public int quality;
    public int starLv;

    public FightPetBaseInfo(Dictionary<string, object> dic)
    {
        if (dic != null)
        {
            parseData(dic);
        }
    }
}
