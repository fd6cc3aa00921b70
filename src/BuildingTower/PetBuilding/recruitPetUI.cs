/*
 * A UIBass screen holding an inspector-set refresh pet table object.
 */
using UnityEngine;

public class recruitPetUI : UIBass
{
	public GameObject refreshPetTable;
	public recruitPetUI()
	{
	}
}
