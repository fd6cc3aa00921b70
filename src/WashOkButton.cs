/*
 * OnClick is empty, so clicking this button does nothing.
 */
using UnityEngine;
using AppUtility;
using GameLogical.GameEnitity;

public class WashOkButton : MonoBehaviour
{
    void OnClick()
    {
    }
}
