/*
 * Builds a pet-selection page from the game data center's pet list. Pets with isFight 1 go into
 * the fighting table and pets with isFight 0 go into the available table. On each call, show
 * reloads the SelectPetItem resource, clears both tables and fills them again. Each item is named
 * after its index in petBassList, and DoubleClick parses that name to find the pet again. The
 * Return button goes back to the main pet panel and records this page as the info page's return
 * target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;

public class PetFightUI : UIBass {

    private Transform AvailablePetListTabel;
    private Transform FightingPetTabel;
    private GameObject prefabs;
    public override void show()
    {
        // FightingPetTabel is null only on the first call, so the button handlers are attached
        // once and don't stack up on later shows.
        if (FightingPetTabel == null)
        {
            UIEventListener.Get(transform.FindChild("NGUIPixelFix/OKButton").gameObject).onClick += OnClick;
            UIEventListener.Get(transform.FindChild("NGUIPixelFix/ReturnButton").gameObject).onClick += OnClick;
            AvailablePetListTabel = transform.FindChild("AvailablePetList/Tabel");
            FightingPetTabel = transform.FindChild("FightingPet/Tabel");
            PetUIComman.Clear(AvailablePetListTabel);
            PetUIComman.Clear(FightingPetTabel);
        }

        gameObject.SetActive(true);
        prefabs = gameGlobal.g_rescoureMgr.GetGameObjectResource("SelectPetItem");
        PetUIComman.Clear(AvailablePetListTabel);
        PetUIComman.Clear(FightingPetTabel);
        ShowNeededPet(FightingPetTabel, prefabs, 1);
        ShowNeededPet(AvailablePetListTabel, prefabs, 0);
    }
    /// <summary>
    /// Walks the whole petBassList and adds one item for each pet whose isFight equals the given
    /// flag, so the two calls in show split the list between the two tables.
    /// </summary>
    private void ShowNeededPet(Transform parent, GameObject prefabs, int isFight)
    {
        List<GameLogical.GameEnitity.PetBaseInfoDto> petList = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList;
        int total = petList.Count;
        GameObject obj;

        var selectPet = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
        int num = 0;
        int distance = 150;

        for (int i = 0; i < total; i++)
        {
            if (petList[i].isFight == isFight)
            {
                //创建子控件
                obj = NGUITools.AddChild(parent.gameObject, prefabs);
                // num counts only matching pets, so items sit 150 units apart with no gaps. For
                // example, the third matching pet lands at x 300, y 170.
                obj.transform.localPosition = new Vector3(distance * num++, 170, -10);
                // The name holds the index in the full petBassList, not num, so int.Parse in
                // DoubleClick gets back the same entry.
                obj.name = i.ToString();
                UIEventListener.Get(obj).onDoubleClick += DoubleClick;
                PetUIComman.SetStar(obj.transform.FindChild("star"), petList[i].starLv);

                obj.transform.FindChild("NameText").GetComponent<UILabel>().text = petList[i].name;
                obj.transform.FindChild("NumText").GetComponent<UILabel>().text = petList[i].lv.ToString();
                SelectPetButton sb = obj.GetComponent("SelectPetButton") as SelectPetButton;
                sb.index = petList[i];
                sb.AddShowPet();
            }
        }

        //告诉他的父控件,子控件要reposition 
        parent.GetComponent<UITable>().repositionNow = true;
    }

    private void DoubleClick(GameObject go)
    {
        int index = int.Parse(go.name);
        GameLogical.GameEnitity.PetBaseInfoDto petBase = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().petBassList[index];
    }
    private void OnClick(GameObject go)
    {
        if (go.name.Equals("ReturnButton"))
        {
            gameGlobal.g_petUI.mainPetPanelUI.show();
            gameGlobal.g_petUI.petFightUI.hide();
            // PetInfoGoBackButton shows whatever scrUI holds when leaving the info page, so the
            // info page will return here.
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.petFightUI;
        }
        else
            if (go.name.Equals("OKButton"))
            {
            }
    }

}
