/*
 * Click shows the main pet panel, then hides the wash pet UI.
 */
using UnityEngine;
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.Building;

public class WashGoBackButton : MonoBehaviour
{
    void Click()
    {
        gameGlobal.g_petUI.mainPetPanelUI.show();
        gameGlobal.g_petUI.washPetUI.hide();
    }
}
