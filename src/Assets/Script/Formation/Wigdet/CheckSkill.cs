/*
 * On click, hides the formation UI and opens the player's skill view for an id read from a nearby
 * label.
 */
using UnityEngine;

public class CheckSkill : MonoBehaviour 
{


    void OnClick()
    {
        gameGlobal.g_FormationUI.hide();
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");

        // The "id" label must be a direct child of the great-grandparent transform, or the lookup
        // returns null and this line throws.
        string id = transform.parent.parent.parent.FindChild("id").GetComponent<UILabel>().text;

        gameGlobal.g_PlayerInfoUI.showSkill(id);
    }
}
