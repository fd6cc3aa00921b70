/*
 * Computes integer combat-power scores for pets. GetAllData totals a score over every pet in the
 * game data center's fight pack, and GetPetData scores one pet with a differently scaled formula.
 * All steps use integer division, so each one truncates.
 */
using UnityEngine;
using GameLogical;
using AppUtility;
public class FightingPower  {
	public FightingPower() {
	
	}

    public int GetAllData()
    {
        int spAll = 0;
        for (int i = 0; i < Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList.Count; i++)
        {
            // Per pet, in order: attack is scaled by (6000 + element sum) / 6000, then by (spell −
            // 80) / 1000, then by (1000 + 2·crit) / 1000. Hp is added and the result divided by
            // 10. Each pet's share truncates before it is summed.
            spAll += (Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].attack
                    * (6000 + (Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].ice + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].fire
                            + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].earth + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].thunder
                            + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].light + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].wind)) / 6000
                    * (Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].spell - 80) / 1000 * (1000 + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].crit * 2) / 1000 + Singleton<GameDataCenter>.GetInstance().petFightPackData.petDtoList[i].hp)
                    / 10;

        }

        return spAll;

    }
	//  宠物
	public int GetPetData(GameLogical.GameEnitity.PetDto data) {
		int spPet=0;
        // The element sum is divided by 6 before 1 is added, so a sum of 5 gives a factor of 1.
        spPet = (data.attack * (1 + (data.ice + data.fire + data.earth + data.thunder + data.light + data.wind) / 6)
            * (data.spell - 8) * (1 + data.crit * 2) + data.hp) / 100;
		return spPet;
	}
}
