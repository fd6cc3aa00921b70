/*
 * Runs the pet washing screen. selectedPet and selectedPets forward to fields of the grade-up UI,
 * so both screens share one selection. show builds the NormalTransformSTR wrapper, its click
 * handlers and the result label once, then refreshes the pet detail, the selected-pet panel and
 * the result text. OKButton sends a wash request for the selected pet.
 */
using UnityEngine;
using System.Collections.Generic;
using MuscClip;
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using GameLogical.Building;

public class WashPetUI : UIBass, SelectPetInterface
{
    public NormalTransformSTR normalTransformSTR;
    UILabel UpdateResult;
    /// <summary>
    /// Reads and writes petGradeUpUI.gradeUpPetIndex directly.
    /// </summary>
    public GameLogical.GameEnitity.PetBaseInfoDto selectedPet
    {
        get
        {
            return gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex;
        }
        set
        {
            gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex = value;
        }
    }
    /// <summary>
    /// Reads and writes petGradeUpUI.eatPetIndexList directly.
    /// </summary>
    public List<GameLogical.GameEnitity.PetBaseInfoDto> selectedPets
    {
        get
        {
            return gameGlobal.g_petUI.petGradeUpUI.eatPetIndexList;
        }
        set
        {
            gameGlobal.g_petUI.petGradeUpUI.eatPetIndexList = value;
        }
    }

    public override void show()
    {
        // A null normalTransformSTR marks the first show, so handlers are registered only once.
        if (normalTransformSTR == null)
        {
            normalTransformSTR = new NormalTransformSTR(transform.FindChild("Normal"));
            UIEventListener.Get(normalTransformSTR.ReturnButton).onClick += OnClick;
            UIEventListener.Get(normalTransformSTR.ShowPetMessageButton).onClick += OnClick;
            UIEventListener.Get(normalTransformSTR.ChoosePetButton).onClick += OnClick;
            UIEventListener.Get(transform.FindChild("OKButton").gameObject).onClick += OnClick;
            UpdateResult = transform.FindChild("UpdateResult").GetComponent<UILabel>();
        }
        gameObject.SetActive(true);
        
        PetUIComman.ShowSelectedPetDetail(normalTransformSTR, (SelectPetInterface)this);
        PetUIComman.ShowSelectPet(transform.FindChild("Normal/ShowPetPanel"), this.selectedPet);
        UpdateResultLabel();
        UpdateResultLabel();
    }

    /// <summary>
    /// Builds the text from the data center's curSelectPet and petPropertyUpData; it leaves the old
    /// text when no pet is selected.
    /// </summary>
    public void UpdateResultLabel()
    {
        PetPropertyUpDto temp = Singleton<GameDataCenter>.GetInstance().petPropertyUpData;
        PetDto petDto = Singleton<GameDataCenter>.GetInstance().curSelectPet;
        if (petDto != null)
            UpdateResult.text = "升级加属性 ：\n\n\n攻击  " + petDto.washAttack + "                 max" + petDto.maxAttackTmp +
            "         +" + temp.curAddAttackTmp + "\n\n\n气血  " + petDto.washHp + "                 max" + petDto.maxHpTmp +
            "         +" + temp.curAddHpTmp + "\n\n\n法力  " + petDto.washSpell + "                 max" + petDto.maxHpTmp +
            "       +" + temp.curAddSpellTmp + "\n";
    }
    /// <summary>
    /// Every button shares this handler, so it branches on the object's name.
    /// </summary>
    void OnClick(GameObject go)
    {
        if (go.name.Equals("ReturnButton"))
        {
            gameGlobal.g_petUI.mainPetPanelUI.show();
            gameGlobal.g_petUI.washPetUI.hide();
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.washPetUI;
        }
        else if (go.name.Equals("ShowPetMessageButton"))
        {
            // Assigns washPetUI to petInfoUI.scrUI before opening the info screen.
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.washPetUI;
            gameGlobal.g_petUI.washPetUI.hide();
            gameGlobal.g_petUI.petInfoUI.show();
        }
        else if (go.name.Equals("ChoosePetButton"))
        {
            gameGlobal.g_petUI.washPetUI.hide();
            // Puts the select screen into single-pick mode before opening it.
            gameGlobal.g_petUI.selectPetUI.isSelectOne = true;
            PetUIComman.SelectPetFuc(true, gameGlobal.g_petUI.washPetUI);
        }
        else if (go.name.Equals("OKButton"))
        {
            PetWashDto temp = new PetWashDto();
            // Uses the same pet as selectedPet.
            temp.petId = gameGlobal.g_petUI.petGradeUpUI.gradeUpPetIndex.id;
            main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_WASH_PET_PROPERTY, temp.structToDic());
        }
    }
}
