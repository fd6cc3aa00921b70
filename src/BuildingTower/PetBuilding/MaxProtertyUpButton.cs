/*
 * Its OnClick handler, the message NGUI sends on click, has an empty body.
 */
using UnityEngine;
using GameLogical;
using GameMessgeHandle;

public class MaxProtertyUpButton : MonoBehaviour
{

	public MaxProtertyUpButton()
	{
	}

	private void OnClick ()
	{
	}
}
