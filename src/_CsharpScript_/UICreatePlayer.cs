using UnityEngine;


/**
 * \addtogroup CSharp
 * @{
 */
/**
 * \brief Class: UICreatePlayer
 * \extend UIBass
 */
public class UICreatePlayer : UIBass
{
}

/** @}*/
