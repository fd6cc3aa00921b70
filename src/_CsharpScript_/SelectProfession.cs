using UnityEngine;
using GameLogical;
using common;

/**
 * \addtogroup CSharp
 * @{
 */
/**
 * \brief Class: SelectProfession
 * \extend UnityEngine.MonoBehaviour
 */
public class SelectProfession : MonoBehaviour {

    public int professionID;

    public int sex;

    public CreatePlayerButton createPlayerButton;

    /** \brief Function: Start
     * \param no
     * \return void
     */
	void Start () {

        GameObject createButtonObj = transform.parent.FindChild("CreateButton").gameObject;
        createPlayerButton = createButtonObj.GetComponent("CreatePlayerButton") as CreatePlayerButton;
	}

    /** \brief Function: OnClick
     * \param no
     * \return void
     */
	void OnClick()
    {
        PlayerMoudleData playerData = fileMgr.GetInstance().GetData(professionID, CsvType.CSV_TYPE_PLAYER) as PlayerMoudleData;

        createPlayerButton.professionId = professionID;
        UILabel descLabel = transform.parent.FindChild("descrice/Label").GetComponent("UILabel") as UILabel;

        descLabel.text = playerData.describe;
    }
}

/** @}*/
