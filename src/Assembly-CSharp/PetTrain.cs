/*
 * Shows the selected pet's attack, HP and spell stats before training, the gain from
 * petPropertyUpData and the caps, plus the training cost. The button sends PET_WASH_PET_PROPERTY
 * with the pet's id. show marks the strength panel as being in Train mode and refreshes the
 * labels.
 */
using GameLogical;
using UnityEngine;
using GameMessgeHandle;
using GameLogical.GameEnitity;

public class PetTrain : UIParent
{
    Transform parent;
    UILabel attackBefore;
    UILabel attackAfter;
    UILabel attackMax;

    UILabel bloodBefore;
    UILabel bloodAfter;
    UILabel bloodMax;

    UILabel magicBefore;
    UILabel magicAfter;
    UILabel magicMax;

    /// <summary>
    /// Second set of after labels, filled from the same wash values as the before labels.
    /// </summary>
    UILabel attackAfter1;
    UILabel bloodAfter1;
    UILabel magicAfter1;

    UIButton trainBtn;
    UILabel money;

    public PetTrain(Transform parent) : base(parent.gameObject)
    {
        Init(parent);
    }

    public void Init(Transform parent)
    {
        this.parent = parent;
        attackBefore = parent.FindChild("TrainAttr/attackbe").GetComponent<UILabel>();
        attackAfter = parent.FindChild("TrainAttr/attackaf").GetComponent<UILabel>();
        attackMax = parent.FindChild("TrainAttr/attackmax").GetComponent<UILabel>();

        bloodBefore = parent.FindChild("TrainAttr/bloodbe").GetComponent<UILabel>();
        bloodAfter = parent.FindChild("TrainAttr/bloodaf").GetComponent<UILabel>();
        bloodMax = parent.FindChild("TrainAttr/bloodmax").GetComponent<UILabel>();

        magicBefore = parent.FindChild("TrainAttr/magicbe").GetComponent<UILabel>();
        magicAfter = parent.FindChild("TrainAttr/magicaf").GetComponent<UILabel>();
        magicMax = parent.FindChild("TrainAttr/magicmax").GetComponent<UILabel>();

        attackAfter1 = parent.FindChild("TrainAttr/attackaf1").GetComponent<UILabel>();
        bloodAfter1 = parent.FindChild("TrainAttr/bloodaf1").GetComponent<UILabel>();
        magicAfter1 = parent.FindChild("TrainAttr/magicaf1").GetComponent<UILabel>();

        money = parent.FindChild("TrainAttr/MoneyObj/Money").GetComponent<UILabel>();

        trainBtn = parent.FindChild("Button").GetComponent<UIButton>();
        UIEventListener.Get(trainBtn.gameObject).onClick += Click;
    }

    /// <summary>
    /// Builds a PetWashDto with only petId set and sends it as a dictionary through structToDic.
    /// </summary>
    void Click(GameObject go)
    {
        PetWashDto dto = new PetWashDto();
        dto.petId = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet.id;
        main.SendNetMessage(BuildingMessageRegister.PET_WASH_PET_PROPERTY, dto.structToDic());
    }

    public void show()
    {
        base.show();
        gameGlobal.g_petPanel.petStrengthType = PetPanel.PetStrengType.Train;
        Update();
    }

    public void hide()
    {
        base.hide();
    }

    /// <summary>
    /// Reads the stored property-up data and the selected pet on each call, so the labels match
    /// whatever the data center holds at that moment. Gains are shown with a "+" prefix, for
    /// example "+12".
    /// </summary>
    public void Update()
    {
        PetPropertyUpDto dto = AppUtility.Singleton<GameDataCenter>.GetInstance().petPropertyUpData;
        PetDto pet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
        money.text = pet.nextTrainGold.ToString();

        attackBefore.text = pet.washAttack.ToString();
        attackMax.text = pet.maxAttackTmp.ToString();
        attackAfter.text = "+" + dto.curAddAttackTmp;

        bloodBefore.text = pet.washHp.ToString();
        bloodMax.text = pet.maxHpTmp.ToString();
        bloodAfter.text = "+" + dto.curAddHpTmp;

        magicBefore.text = pet.washSpell.ToString();
        magicMax.text = pet.maxSpellTmp.ToString();
        magicAfter.text = "+" + dto.curAddSpellTmp;

        attackAfter1.text = pet.washAttack.ToString();
        bloodAfter1.text = pet.washHp.ToString();
        magicAfter1.text = pet.washSpell.ToString();
    }
}
