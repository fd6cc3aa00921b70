using UnityEngine;
using GameMessgeHandle;
using System.Collections.Generic;

/**
 * \addtogroup CSharp
 * @{
 */
/**
 * \brief Class: CreatePlayerButton
 * \extend UnityEngine.MonoBehaviour
 */
public class CreatePlayerButton : MonoBehaviour {

	public GameObject LabelObject;

    public UILabel label;
	
    public int professionId = 1;

    public int sex = 1;

    /** \brief Function: Start
     * \param no
     * \return void
     */
	void Start () {

		label = LabelObject.GetComponent("UILabel") as UILabel;
	}

    /** \brief Function: OnClick
     * \param no
     * \return void
     */
	void OnClick()
    {
        if (label.text != string.Empty && label.text != null)
        {
            CreatePlayer createPlayer = new CreatePlayer();
            createPlayer.name = label.text;
            createPlayer.image = professionId;

            Dictionary<string, object> buffer = new Dictionary<string, object>();
            buffer.Add("name", label.text);
            buffer.Add("roleId", professionId);

            main.SendNetMessage(LoginMessageRegister.COMMON_CREATE_PLAYER, buffer);
        }
    }
}

/** @}*/
