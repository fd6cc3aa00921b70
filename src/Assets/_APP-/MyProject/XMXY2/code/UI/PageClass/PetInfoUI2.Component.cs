/*
 * Provides two helpers for the pet info page. One holds six stat labels found by child name under
 * a panel and fills them from a PetDto. The other is a back button that shows the page stored in
 * petInfoUI.scrUI, then hides the info page.
 */
using UnityEngine;
using MuscClip;
using GameLogical;
using MGResouce;
using Bass2D;

public class PetDetailLabels
{
    /// <summary>
    /// Each named child must exist and carry a UILabel, because the lookups are chained without
    /// checks.
    /// </summary>
    public PetDetailLabels(Transform parent)
    {
        attack = parent.FindChild("attack").GetComponent<UILabel>();
        Blood = parent.FindChild("Blood").GetComponent<UILabel>();
        Critical = parent.FindChild("Critical").GetComponent<UILabel>();
        Dodge = parent.FindChild("Dodge").GetComponent<UILabel>();
        Magic = parent.FindChild("Magic").GetComponent<UILabel>();
        Speed = parent.FindChild("Speed").GetComponent<UILabel>();
    }
    /// <summary>
    /// Each label shows a PetDto number as text. Dodge is filled from duck and Speed from
    /// growFactor.
    /// </summary>
    public void Update(GameLogical.GameEnitity.PetDto petDto)
    {
        attack.text = petDto.attack.ToString() ;
        Blood.text = petDto.hp.ToString();
        Critical.text =petDto.crit.ToString();
        Dodge.text = petDto.duck.ToString() ;
        Magic.text =   petDto.spell .ToString();
        Speed.text =   petDto.growFactor .ToString();
    }
    public UILabel attack;
    public UILabel Blood;
    public UILabel Critical;
    public UILabel Dodge;
    public UILabel Magic;
    public UILabel Speed;
}

public class PetInfoGoBackButton:MonoBehaviour
{
    void OnClick()
    {
        gameGlobal.g_petUI.petInfoUI.scrUI.show();
        gameGlobal.g_petUI.petInfoUI.hide();
    }
}
