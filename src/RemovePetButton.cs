/*
 * Responds to a click by reading the attached UIToggle: when it is unchecked, it logs the recruit
 * pet list count and notifies the new player guide if it is active; when it is checked, it clears
 * the pet selected in the recruit pet UI.
 */
using UnityEngine;
using System.Collections.Generic;
using AppUtility;
using GameLogical;
using GameLogical.GameEnitity;
using GameLogical.Building;
using GameLogical.Guide;
public class RemovePetButton : MonoBehaviour
{
    public int index;
    void OnClick()
    {
        if ((!this.GetComponent<UIToggle>().isChecked))
        { 
            var temp = new Dictionary<string, object>();
            Debug.Log("count: " + Singleton<GameDataCenter>.GetInstance().recruitPetList.Count);
            // The GameObject's name must be an integer string, or int.Parse throws.
            int temp_index = int.Parse(this.transform.name);
            if (NewPlayerGuide.isGuide)
            {
                GuideCheckMessage item = new GuideCheckMessage();
                NewPlayerGuide.GetInstance().OnMessage(item);
                
            }
        }
        else
        {
            gameGlobal.g_recruitPetUI.selectPetBastDto = null;
        }
    }
}
