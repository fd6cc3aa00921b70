/*
 * Declares PropertyUpUI as a UIBass subclass that adds no members.
 */
using UnityEngine;

public class PropertyUpUI : UIBass
{
}
