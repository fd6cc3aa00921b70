/*
 * Script for the property up page. On every enable it builds, only once, the NormalTransformSTR
 * wrapper over the "Normal" child and wires the return and show-pet-message buttons. It then
 * refreshes the selected pet's detail. Clicks are routed by the clicked GameObject's name.
 */
using UnityEngine;
using GameMessgeHandle;
using GameLogical.GameEnitity;
//form  PropertyUpPanel
public class PropertyUpPanel : MonoBehaviour
{
    private GameObject PropertyUpButton;
    private NormalTransformSTR normalTransformSTR;
    void Start()
    {
        if (normalTransformSTR == null)
        {
        }
    }

    void OnEnable()
    {
        // The null check keeps the click handlers from being added again on later enables.
        if (normalTransformSTR == null)
        {
            normalTransformSTR = new NormalTransformSTR(this.transform.FindChild("Normal"));
            UIEventListener.Get(normalTransformSTR.ReturnButton).onClick += OnClick;
            UIEventListener.Get(normalTransformSTR.ShowPetMessageButton).onClick += OnClick;
        }

        // Runs on every enable, so the detail follows whichever pet is currently selected.
        PetUIComman.ShowSelectedPetDetail(normalTransformSTR, true);

    }

    void OnClick(GameObject go)
    {
        if (go.name.Equals("PropertyUpButton"))
        {
        }
        else if (go.name.Equals("ReturnButton"))
        {
            gameGlobal.g_petUI.mainPetPanelUI.show();
            gameGlobal.g_petUI.propertyUpUI.hide();
            // Both navigation branches record propertyUpUI as petInfoUI.scrUI.
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.propertyUpUI;
        }

        else if (go.name.Equals("ShowPetMessageButton"))
        {
            gameGlobal.g_petUI.propertyUpUI.hide();
            gameGlobal.g_petUI.petInfoUI.show();
            gameGlobal.g_petUI.petInfoUI.scrUI = gameGlobal.g_petUI.propertyUpUI;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
