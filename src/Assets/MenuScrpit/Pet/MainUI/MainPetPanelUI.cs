/*
 * Declares the main pet panel type, adding nothing to its UIBass base.
 */
using UnityEngine;
using GameMessgeHandle;

public class MainPetPanelUI : UIBass {
}
