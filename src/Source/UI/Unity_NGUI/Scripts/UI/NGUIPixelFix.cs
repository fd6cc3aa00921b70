/*
 * Scales this widget's object, and the optional clip panel, from a designed pixel size to the
 * current screen once at startup. Both factors come from Screen.height, and x uses 1.5 times the
 * height: a 640-high screen with currentPixelSize_x 960 and currentPixelSize_y 640 gives 1.0 on
 * both axes.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class NGUIPixelFix : MonoBehaviour 
{
	public UIPanel ClipPanel;
	
	public float currentPixelSize_x;
	public float currentPixelSize_y;
	
	/// <summary>
	/// Static, so all instances share these values and the last Start to run sets them.
	/// </summary>
	public static float relativeSize_x;
	public static float relativeSize_y;

	void Start ()
    {
	    Debug.Log(Screen.width); 
		Debug.Log(Screen.height); 

		relativeSize_x = (float)Screen.height * 1.5f / currentPixelSize_x;
		relativeSize_y = (float)Screen.height / currentPixelSize_y;
		
		transform.localScale = new Vector3(relativeSize_x, relativeSize_y, 1f);
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y * relativeSize_y, transform.localPosition.z);

		if(ClipPanel != null)
		{
			ClipPanel.clipRange = new Vector4(ClipPanel.clipRange.x * relativeSize_x, ClipPanel.clipRange.y * relativeSize_y, ClipPanel.clipRange.z * relativeSize_x, ClipPanel.clipRange.w * relativeSize_y);
			ClipPanel.transform.localPosition = new Vector3(ClipPanel.transform.localPosition.x, ClipPanel.transform.localPosition.y * relativeSize_y, ClipPanel.transform.localPosition.z);
		}
	}
	
	void Update () 
	{
	  
	}
}
