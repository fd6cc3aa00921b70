/*
 * Wraps the six formation seats, PetItem1 to PetItem6, and passes list updates, pet additions,
 * highlights and attack playback on to them. The constructor builds all six seats. Seat 4 follows
 * the formation screen's m_isLock, and seats 5 and 6 follow the levels in min-level rows 30 and
 * 31. A seat whose level check passes has its lock hidden; seats 5 and 6 that fail it are set
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using common;
using GameLogical;
using GameLogical.GameEnitity;
using MuscClip;

//阵形宠物条目
public class PetItems
{
	/// <summary>
	/// The index is the seat number 0 to 5, the same numbers PetCliCk passes to
	/// SetCurSelectPetSeat.
	/// </summary>
	public PetItem[] petItemArray;

    /// <summary>
    /// When locked, seat 4 is left as built, with its lock still shown; when unlocked, its lock is
    /// hidden.
    /// </summary>
    public PetItems(Transform parent)
    {
        if (gameGlobal.g_FormationUI.m_isLock)
        {
            petItemArray = new PetItem[6];
            petItemArray[0] = new PetItem(parent.FindChild("PetItem1"));
            petItemArray[1] = new PetItem(parent.FindChild("PetItem2"));
            petItemArray[2] = new PetItem(parent.FindChild("PetItem3"));
            petItemArray[3] = new PetItem(parent.FindChild("PetItem4"));
            petItemArray[4] = new PetItem(parent.FindChild("PetItem5"));
            petItemArray[5] = new PetItem(parent.FindChild("PetItem6"));


            if (!gameGlobal.g_FormationUI.m_isLock)
            {
                petItemArray[3].SetNull(false);
            }
        }
        else
        {
            petItemArray = new PetItem[6];
            petItemArray[0] = new PetItem(parent.FindChild("PetItem1"));
            petItemArray[1] = new PetItem(parent.FindChild("PetItem2"));
            petItemArray[2] = new PetItem(parent.FindChild("PetItem3"));
            petItemArray[3] = new PetItem(parent.FindChild("PetItem4"));
            petItemArray[4] = new PetItem(parent.FindChild("PetItem5"));
            petItemArray[5] = new PetItem(parent.FindChild("PetItem6"));

            petItemArray[3].HideLock();
        }

        MinLevelMoudleData petItem1 = fileMgr.GetInstance().GetData(30, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;

        if (GameDataCenter.GetInstance().playerData.lv >= petItem1.level)
        {
            petItemArray[4].HideLock();
        }
        else
        {
            petItemArray[4].SetNull(false);
        }
        
        MinLevelMoudleData petItem2 = fileMgr.GetInstance().GetData(31, CsvType.CSV_TYPE_MINLEVEL) as MinLevelMoudleData;

        if (GameDataCenter.GetInstance().playerData.lv >= petItem2.level)
        {
            petItemArray[5].HideLock();
        }
        else
        {
            petItemArray[5].SetNull(false);
        }
        
    }

	/// <summary>
	/// petList is indexed by seat, so it must have no more than six entries. An empty list changes
	/// nothing. A null entry empties its seat.
	/// </summary>
	public void Update(List<PetBaseInfoDto> petList)
	{
	    int count = petList.Count;
        if (count == 0)
        {
            return;
        }
		for(int a = 0; a < count; a++)
		{
            if (petList[a] != null)
            {
                petItemArray[a].Update(petList[a]);
            }
            else
            {
                petItemArray[a].SetNull(false);
            }
		}
	}

    /// <summary>
    /// A null entry at seat leaves that slot unchanged.
    /// </summary>
    public void AddPet(int seat, List<PetBaseInfoDto> petList)
    {
        if (petList[seat] != null)
        {
            petItemArray[seat].AddPetDataResource(petList[seat]);
        }
    }

    /// <summary>
    /// -1 clears every highlight. Any other number highlights only the matching index, so a value
    /// outside 0 to 5 also clears all six.
    /// </summary>
    public void ShowSelect(int select)
    {
        if (select == -1)
        {
            for (int a = 0; a < 6; a++)
            {
                petItemArray[a].ShowNoSelect();
            }
            return;
        }
        for (int a = 0; a < 6; a++)
        {
            if (a == select)
            {
                petItemArray[a].ShowSelectEffect();
            }
            else
            {
                petItemArray[a].ShowNoSelect();
            }
        }
    }

    /// <summary>
    /// Seats with a null m_id are skipped. Only the first seat with a matching id plays its attack.
    /// </summary>
    public void ShowSelectPet(string id)
    {
        foreach (PetItem petitem in petItemArray)
        {
            if (petitem.m_id != null && petitem.m_id.Equals(id))
            {
                petitem.PlayPetAttack();
                break;
            }
        }
    }
}
