using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameEnitity = GameLogical.GameEnitity;

/// <summary>
/// Connects the formation screen's pet grid and selection UI to FormationData. The user picks a
/// seat and a pet in either order. Each pick calls AddPetInSeat, which places, swaps out, or
/// removes a pet through FormationData, then redraws the grid, the selection panel, and the total
/// fight power. SendSaveData sends the resulting seats to the server, and ShowPetDescribe requests
/// details for the selected pet.
/// </summary>
public class FormationPetCtronl
{
    public PetItems m_petList;
    /// <summary>
    /// Selected seat index, or -1 when none is chosen; FormationData.AddPetDataInFight also resets
    /// it.
    /// </summary>
    public int m_curPetSeat;
    /// <summary>
    /// Selected pet id, or empty when none is chosen; FormationData.AddPetDataInFight also resets
    /// it.
    /// </summary>
    public string m_curSelectPet;

    private UILabel m_fightPower;


    /// <summary>
    /// Requires gameGlobal.g_FormationUI to exist, because the fight-power label is found under its
    /// "title/Label" child. The starting pet selection comes from the recruit screen's current pet.
    /// </summary>
    public void Init( Transform parent)
    {
        m_petList = new PetItems( parent );
        m_fightPower = gameGlobal.g_FormationUI.transform.FindChild("title/Label").GetComponent<UILabel>();

        m_curPetSeat = -1;
        m_curSelectPet = GameDataCenter.GetInstance().CurRecruitSelectPet;
    }

    /// <summary>
    /// 展示 宠物列表
    /// </summary>
    /// <param name="data"></param>
    public void ShowPet( List<GameEnitity.PetBaseInfoDto> data)
    {
        m_petList.Update( data );
        gameGlobal.g_FormationUI.m_selectUI.ShowAllPet();
    }

    /// <summary>
    /// 设置当前选中宠物
    /// </summary>
    /// <param name="index"></param>
    public void SetCurSelectPetSeat( int index )
    {
        // The seat and pet setters both run AddPetInSeat, so the placement happens on whichever
        // pick completes the pair.
        m_curPetSeat = index;  
        AddPetInSeat();
    }

    /// <summary>
    /// 获取当前选中宠物
    /// </summary>
    /// <returns></returns>
    public int GetCurSelectPetSeat()
    {
        
        return m_curPetSeat;
    }

    public void SetCurSelectPetItem( string id )
    {
        m_curSelectPet = id;
        AddPetInSeat();
    }

    public string GetCurSelectPetItem()
    {
        return m_curSelectPet;
    }

    /// <summary>
    /// 往某个格子中上阵某个宠物
    /// </summary>
    public void AddPetInSeat()
    {
        if (m_curPetSeat >= 0 && m_curSelectPet.Equals(string.Empty) )
        {
            gameGlobal.g_FormationUI.m_Formationdata.AddPetDataInFight(m_curPetSeat, m_curSelectPet);
            m_petList.Update(gameGlobal.g_FormationUI.m_Formationdata.GetPetData());
        }

        // With both chosen, a true result means the pet was placed and both selections are
        // cleared. A false result means the seat's old occupant was removed or the pet was already
        // seated; the grid is then just redrawn.
        if (m_curPetSeat >= 0 && !m_curSelectPet.Equals(string.Empty))
        {
            if( gameGlobal.g_FormationUI.m_Formationdata.AddPetDataInFight(m_curPetSeat, m_curSelectPet) )
            {
                m_petList.AddPet(m_curPetSeat, gameGlobal.g_FormationUI.m_Formationdata.GetPetData());

                 m_curPetSeat = -1;
                 m_curSelectPet = string.Empty;
             }
            else
            {
                m_petList.Update(gameGlobal.g_FormationUI.m_Formationdata.GetPetData());
            }
        }

        // Runs after either branch so the highlight follows the seat value that is left over,
        // which is -1 after a successful placement.
        m_petList.ShowSelect(m_curPetSeat);
        gameGlobal.g_FormationUI.m_selectUI.ShowAllPet();
        gameGlobal.g_FormationUI.m_selectUI.ShowChoice();

        UpdatePetFightPower();
    }

    /// <summary>
    /// 发送保存数据
    /// </summary>
    public void SendSaveData( int type )
    {
        if( gameGlobal.g_FormationUI.m_Formationdata.GetPetData().Count > 0 )
        {
            bool result = false;
            foreach( GameEnitity.PetBaseInfoDto item in gameGlobal.g_FormationUI.m_Formationdata.GetPetData() )
            {
                if( item != null )
                {
                    result = true;
                    break;
                }
            }

            if (result)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("type", type);
                List<object> ids = new List<object>();
                for (int i = 0, count = 4; i < count; ++i)
                {
                    var item = gameGlobal.g_FormationUI.m_Formationdata.GetPetData()[i];
                    if (item != null)
                    {
						FightSeatInfo info = new FightSeatInfo();
                        info.id = item.id;
						info.seat = i;
						ids.Add(info.structToDic());
                    }
                }
                data.Add("petIds", ids);
                if (type == 0)
                {
					List<object> spaceIds = new List<object>();
                    for (int i = 4, count = gameGlobal.g_FormationUI.m_Formationdata.GetPetData().Count; i < count; ++i)
                    {
                        var item = gameGlobal.g_FormationUI.m_Formationdata.GetPetData()[i];
                        if (item != null)
                        {
							FightSeatInfo info = new FightSeatInfo();
                            info.id = item.id;
							info.seat = i;
							spaceIds.Add(info.structToDic());
                        }
                    }
                    data.Add("spacePetIds", spaceIds);
                }

                main.SendNetMessage(GameMessgeHandle.PlayerMessageRegister.FIGHT_PET_PACK, data);
            }
        }
    }

    /// <summary>
    /// 计算宠物上阵战斗力
    /// </summary>
    public void UpdatePetFightPower()
    {
        int fightPower = 0;
        foreach (GameEnitity.PetBaseInfoDto item in gameGlobal.g_FormationUI.m_Formationdata.GetPetData())
        {
            if( item != null )
            {
                fightPower += item.fightPower;
            }
        }
        m_fightPower.text = fightPower.ToString();
    }

    /// <summary>
    /// Does nothing without a selected pet. Otherwise it marks the pet page as opened from the
    /// formation screen, so the reply can return there, and requests that pet's details from the
    /// server.
    /// </summary>
    public void ShowPetDescribe()
    {
        if (m_curSelectPet.Equals(string.Empty))
        {
            return;
        }
        GameLogical.GameDataCenter.GetInstance().petShowPage = GameLogical.GameDataCenter.ShowPageType.Formation;
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["petId"] = m_curSelectPet;
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, data);
    }
}
