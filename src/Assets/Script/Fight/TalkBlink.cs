/*
 * Widens the background sprite of a speech bubble to match the byte length of its label's text.
 */
using UnityEngine;

/// <summary>
/// 说话控件
/// </summary>
public class TalkBlink : MonoBehaviour 
{
    public UISprite back;

    public UILabel talkStr;


    public void SetSize()
    {
        int length = System.Text.Encoding.Default.GetBytes( talkStr.text ).Length;

        // Width is 11 units per byte plus 10, so a 4-byte text gives 54, and height stays 40; the
        // byte count uses the platform default encoding, so the same text can measure differently
        // on another system.
        back.transform.localScale = new Vector3( 11 * length + 10, 40, talkStr.transform.localScale.z);

    }
}
