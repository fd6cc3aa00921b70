/*
 * Confirms leveling a pet by feeding other pets to it. OnClick plays a sound and click effect,
 * notifies the new-player guide when it is active and reads the eaten pets from whichever upgrade
 * panel is shown. It refuses if the pet's level is too high, then sends PET_EAT_PET. If any eaten
 * pet has 4 or more stars, it shows a confirmation instead, and UpPet, the confirmation's
 * callback, sends the same message.
 */
using UnityEngine;
using GameMessgeHandle;
using System.Collections.Generic;
using GameLogical.GameEnitity;

/// <summary>
/// 确认提升等级按钮
/// </summary>
public class GradeUpPetButton  : MonoBehaviour
{
    void OnClick()
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.YellowSound);
        gameGlobal.ClickEffect(this.gameObject);

        PetEatDto petEatDto = new PetEatDto();
        if (NewPlayerGuide.isGuide)
        {
            GameLogical.Guide.GuideCheckMessage newmes = new GameLogical.Guide.GuideCheckMessage();
            AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(newmes);
        }

        PetBaseInfoDto petDto;
        List<PetBaseInfoDto> eatPetDtoList;
        //发送升级宠物信息
        if (NGUITools.GetActive(gameGlobal.g_petPanel.UpgradeObj.gameObject))
        {
            petDto = gameGlobal.g_petPanel.upgradepanel.gradeUpPetIndex;
            eatPetDtoList = gameGlobal.g_petPanel.upgradepanel.eatPetIndexList;
        }
        else
        {
            petDto = gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex;
            eatPetDtoList = gameGlobal.g_petUI.petGradeUpUI.eatPetIndexList;
        }
        // The pet id sent is always curSelectPet's, not the id of the chosen panel entry.
        petEatDto.petId = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.id;
        // The pet may be at most 4 levels above the player. With a player at level 20, a pet at
        // level 25 shows tip 1026 and sends nothing, while a pet at level 24 passes.
        if (AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.lv >= AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().playerData.lv + 5)
        {
            gameGlobal.g_tipOneButtom.ShowById(1026);
            return;
        }
        // The ids are collected before the star check, so if confirmation is needed this message
        // is dropped and UpPet builds a new one.
        for (int i = 0; i < eatPetDtoList.Count; i++)
        {
            petEatDto.eatPetIds.Add(eatPetDtoList[i].id);
        }
        for (int i = 0; i < eatPetDtoList.Count; i++)
        {
            // One eaten pet with starLv 4 or more is enough to require confirmation.
            if (eatPetDtoList[i].starLv>=4)
            {
                gameGlobal.g_Show.ShowByID(1025, UpPet);
                return;
            }
        }
        main.SendNetMessage(BuildingMessageRegister.PET_EAT_PET, petEatDto.structToDic());
    }
    /// <summary>
    /// Runs after confirmation. It rereads the active panel's list and sends without repeating the
    /// guide notice or the level check.
    /// </summary>
    private void UpPet()
    {
        PetEatDto petEatDto = new PetEatDto();
        PetBaseInfoDto petDto;
        List<PetBaseInfoDto> eatPetDtoList;
        if (NGUITools.GetActive(gameGlobal.g_petPanel.UpgradeObj.gameObject))
        {
            petDto = gameGlobal.g_petPanel.upgradepanel.gradeUpPetIndex;
            eatPetDtoList = gameGlobal.g_petPanel.upgradepanel.eatPetIndexList;
        }
        else
        {
            petDto = gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex;
            eatPetDtoList = gameGlobal.g_petUI.petGradeUpUI.eatPetIndexList;
        }
        petEatDto.petId = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet.id;
        for (int i = 0; i < eatPetDtoList.Count; i++)
        {
            petEatDto.eatPetIds.Add(eatPetDtoList[i].id);
        }
        main.SendNetMessage(BuildingMessageRegister.PET_EAT_PET, petEatDto.structToDic());
    }

}
