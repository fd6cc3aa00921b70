/*
 * Fills the pet evolution popup on load. It shows the evolved pet's name coloured by quality and
 * its refinery count, then up to two rows for attack and HP gains taken from the pre-evolution
 * data, and hides the rows it does not use.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;

/// <summary>
/// 宠物进化成功提示：显示进化后的宠物和这次进化增加的属性
/// </summary>
public class EvoTips : UIBass
{
    public override void LoadObject()
    {
        base.LoadObject();
        //进化前的宠物数据
        PetDto oldPet = gameGlobal.EvoPetData;
        //进化后的宠物数据
        PetDto newPet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;

        // The colour table is indexed by quality - 1, so quality 1 uses the first entry and
        // quality must be at least 1.
        transform.FindChild("PetName").GetComponent<UILabel>().text = UICommon.colorString[newPet.quality - 1] + newPet.name;
        transform.FindChild("Level").GetComponent<UILabel>().text = "+" + newPet.refineryCount;

        // index is the next free attribute row. With only changeHp 30, AttrAdd0 shows the HP gain
        // and AttrAdd1 is hidden. With neither gain, both rows are hidden.
        int index = 0;
        if (oldPet != null && oldPet.changeAttack > 0)
        {
            transform.FindChild("AttrAdd" + index + "/attr").GetComponent<UILabel>().text = gameGlobal.GetStr(65) + "+" + oldPet.changeAttack;
            index++;
        }
        if (oldPet != null && oldPet.changeHp > 0)
        {
            transform.FindChild("AttrAdd" + index + "/attr").GetComponent<UILabel>().text = gameGlobal.GetStr(212) + "+" + oldPet.changeHp;
            index++;
        }
        for (; index < 2; index++)
        {
            transform.FindChild("AttrAdd" + index).gameObject.SetActive(false);
        }

        UIEventListener.Get(transform.FindChild("OkButton").gameObject).onClick += OnClick;
        gameObject.SetActive(true);
    }

    private void OnClick(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        hide();
    }
}
