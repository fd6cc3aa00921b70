/*
 * Holds the six formation seats for the formation screen and answers seat and occupancy queries.
 * Init rebuilds the seats from the data center's saved packs, picked by the formation UI's PVE/PVP
 * state. Every stored entry is the matching PetBaseInfoDto object from petBassList.
 * AddPetDataInFight places or removes pets and also resets the pet controller's selection on the
 * formation UI. The controller reads the same list through GetPetData. Seats 0–3 are the fighting
 * seats and seats 4–5 the spare seats.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameEnitity = GameLogical.GameEnitity;

/// <summary>
/// 1.上阵宠物数据
/// 2.当前关卡技能数据
/// 3.技能数据
/// 4.宠物数据
/// </summary>
public class FormationData
{
    /// <summary>
    /// 玩家阵法数据--宠物----上阵数据
    /// </summary>
    private List<GameLogical.GameEnitity.PetBaseInfoDto>       m_PetFightData;

    /// <summary>
    /// Clears and refills the seats, so it can be called again to discard unsaved changes. A saved
    /// pet whose id has no match in petBassList leaves its seat null, and a later entry for the
    /// same seat overwrites an earlier one.
    /// </summary>
    public void Init()
    {
        if( m_PetFightData == null )
        {
            m_PetFightData = new List<GameLogical.GameEnitity.PetBaseInfoDto>();
        }

        m_PetFightData.Clear();

        // Seats are pre-filled with null so that item.seat can index directly; any seat outside
        // 0–5 throws.
        for( int i=0;i<6;i++)
        {
            m_PetFightData.Add( null );
        }

        // 根据类型获取相应的宠物数据
        if (gameGlobal.g_FormationUI.GetState() == FormationState.PVE ) // 剧情
        {
            foreach( GameEnitity.PetDto item in GameLogical.GameDataCenter.GetInstance().petFightPackData.petDtoList )
            {
                for( int i=0;i<GameLogical.GameDataCenter.GetInstance().petBassList.Count;i++ )
                {
                    if( item.id.Equals( GameLogical.GameDataCenter.GetInstance().petBassList[i].id ) )
                    {
                        m_PetFightData[ item.seat ] = GameLogical.GameDataCenter.GetInstance().petBassList[ i ];
                        break;
                    }
                }
            }

            // 备战
            foreach( GameEnitity.PetDto item in GameLogical.GameDataCenter.GetInstance().petFightPackData.sparePetList )
            {
                for (int i = 0; i < GameLogical.GameDataCenter.GetInstance().petBassList.Count; i++)
                {
                    if( item.id.Equals( GameLogical.GameDataCenter.GetInstance().petBassList[i].id ) )
                    {
                        m_PetFightData[ item.seat ] = GameLogical.GameDataCenter.GetInstance().petBassList[ i ];
                        break;
                    }
                }
            }
        }
        else
        {
            // 默认上阵的阵容为0 阵容2 为玩家自己配卡
            if( GameLogical.GameDataCenter.GetInstance().petFightPvPPackData.petDtoList.Count == 0 )
            {
                foreach( GameEnitity.PetDto item in GameLogical.GameDataCenter.GetInstance().petFightPackData.petDtoList )
                {
                    for (int i = 0; i < GameLogical.GameDataCenter.GetInstance().petBassList.Count; i++)
                    {
                        if( item.id.Equals( GameLogical.GameDataCenter.GetInstance().petBassList[i].id ) )
                        {
                            m_PetFightData[ item.seat ] = GameLogical.GameDataCenter.GetInstance().petBassList[ i ];
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach( GameEnitity.PetDto item in GameLogical.GameDataCenter.GetInstance().petFightPvPPackData.petDtoList )
                {
                    // 查找对应的宠物
                    for (int i = 0; i < GameLogical.GameDataCenter.GetInstance().petBassList.Count; i++)
                    {
                        if (item.id.Equals(GameLogical.GameDataCenter.GetInstance().petBassList[i].id))
                        {
                            m_PetFightData[item.seat] = GameLogical.GameDataCenter.GetInstance().petBassList[i];
                            break;
                        }
                    }
                }
            }           
        }
    }
    /// <summary>
    /// 获取宠物数据
    /// </summary>
    /// <returns></returns>
    public List<GameEnitity.PetBaseInfoDto> GetPetData()
    {
        return m_PetFightData;
    }

    /// <summary>
    /// 全部技能
    /// </summary>
    /// <returns></returns>
    public List<GameEnitity.PlayerSkillDto> GetAllSkillData()
    {
        return null;
    }

    /// <summary>
    /// 添加宠物数据
    /// </summary>
    /// <param name="id">ID</param>
    ///  <returns>
    /// true 表示设置成功
    /// false 表示设置失败
    /// </returns>
    public bool AddPetDataInFight( int seat, string id )
    {
        bool result = false;
        if( m_PetFightData[seat] == null)
        {
            foreach( GameEnitity.PetBaseInfoDto item in GameDataCenter.GetInstance().petBassList )
            {
                if (item.id.Equals(id) && CheckPetFightData(seat, item.id) && id.Equals( item.id) )
                {
                    item.isFight = 1;
                    m_PetFightData[seat] = item;
					result = true;
                    break;
                }
            }
        }
        else
        {
            foreach (GameEnitity.PetBaseInfoDto item in GameDataCenter.GetInstance().petBassList)
            {
                if( m_PetFightData[seat].id.Equals( item.id ) )
                {
                    item.isFight = 0;
                    m_PetFightData[seat] = null;
                    // Clearing the controller's selection here stops AddPetInSeat from treating
                    // the next click as a placement.
                    gameGlobal.g_FormationUI.m_petCtronl.m_curPetSeat = -1;
                    gameGlobal.g_FormationUI.m_petCtronl.m_curSelectPet = string.Empty;
					result = false;
                    break;
                }
            }
        }

		return result;
    }

    /// <summary>
    /// 添加技能数据
    /// </summary>
    /// <param name="id"></param>
    public void AddSkillDataInFight( string id)
    {
    }

    /// <summary>
    /// 检测宠物是否上阵
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckPetdataIsFight( string id, FormationState state )
    {
        bool result = false;
        if (state == FormationState.PVE )
        {
            foreach (GameEnitity.PetBaseInfoDto item  in m_PetFightData)
            {
                if (item != null && item.id.Equals(id) )
                {
                    result = true;
                    break;
                }
            }
        }
        else if( state == FormationState.PVP )
        {
            foreach( GameEnitity.PetBaseInfoDto item in m_PetFightData )
            {
                if( item != null && item.id.Equals( id ) )
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 检测座位是否为空且宠物未上阵
    /// </summary>
    /// <param name="seat"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    private bool CheckPetFightData( int seat, string id )
    {
        bool result = true;

        if (m_PetFightData[seat] != null)
        {
            return false;
        }
       
        foreach (GameEnitity.PetBaseInfoDto item in m_PetFightData)
        {
            if (item != null && item.id.Equals(id))
            {
                return false;
            }
        }

        return result;
    }

    /// <summary>
    /// True only when all six seats, spares included, are empty.
    /// </summary>
    public bool CheckPetFightIsNull()
    {
        bool result = true;
        foreach( GameEnitity.PetBaseInfoDto item in m_PetFightData )
        {
            if( item != null )
            {
                return false;
            }
        }

        return result;
    }

    /// <summary>
    /// 检查出战是否为空
    /// </summary>
    /// <returns></returns>
    public bool CechkChuZhanisNull()
    {
        bool result = true;
        for (int i = 0; i < 4; i++ )
        {
            if( m_PetFightData[i] != null )
            {
                return false;
            }
        }

        return result;
    }

    /// <summary>
    /// 检测指定座位是不是空
    /// </summary>
    /// <param name="seat"></param>
    /// <returns></returns>
    public bool CheckPetForSeatFightIsNull( int seat )
    {
        bool result = true;
        if( m_PetFightData[seat] != null )
        {
            return false;
        }

        return result; 
    }
    
}
