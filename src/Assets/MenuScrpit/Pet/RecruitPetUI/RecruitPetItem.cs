/*
 * Shows a pet's quality on a UI item by turning on at most one of five coloured background
 * children of the given transform. The two constructors do the same work, one reading quality from
 * a PetBaseDto and the other from a PetDto. Each looks the backgrounds up by child name, hides all
 * five, then enables the one matching the quality. A quality outside 1 to 5 leaves every
 * background hidden.
 */
using UnityEngine;
using GameLogical.GameEnitity;
using GameLogical.Building;
using AppUtility;

public class RecruitPetItem : BassStruct{
	Transform WihteQuality;
	Transform BuleQuality;
	Transform GreenQuality;
	Transform PurpleQuality;
	Transform OrangeQuality;
		
	public RecruitPetItem(Transform go,PetBaseDto pet){
		// All five named children must exist under go, because a missing one leaves a field null
		// and the SetActive call below then fails.
		WihteQuality = go.transform.FindChild("backgroundWhite");  
		BuleQuality = go.transform.FindChild("backgroundBule");  
		GreenQuality = go.transform.FindChild("backgroundGreen");
		PurpleQuality = go.transform.FindChild("backgroundPurple");
		OrangeQuality = go.transform.FindChild("backgroundOrange");
		// Everything is hidden first, so building an item again on the same transform keeps no
		// background from an earlier pet.
		WihteQuality.gameObject.SetActive(false);
		BuleQuality.gameObject.SetActive(false);
		GreenQuality.gameObject.SetActive(false);
		PurpleQuality.gameObject.SetActive(false);
		OrangeQuality.gameObject.SetActive(false);
		// Quality maps in the order white, green, blue, purple, orange, so quality 3 enables
		// backgroundBule, not the green child.
		if(pet.quality == 1){
			WihteQuality.gameObject.SetActive(true);
		}else if(pet.quality == 2){
			GreenQuality.gameObject.SetActive(true);
		}else if(pet.quality == 3){
			BuleQuality.gameObject.SetActive(true);
		}else if(pet.quality == 4){
			PurpleQuality.gameObject.SetActive(true);
		}else if (pet.quality == 5){
			OrangeQuality.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Same steps as the PetBaseDto constructor; only the source of quality differs.
	/// </summary>
	public RecruitPetItem(Transform go,PetDto pet){
		WihteQuality = go.transform.FindChild("backgroundWhite");  
		BuleQuality = go.transform.FindChild("backgroundBule");  
		GreenQuality = go.transform.FindChild("backgroundGreen");
		PurpleQuality = go.transform.FindChild("backgroundPurple");
		OrangeQuality = go.transform.FindChild("backgroundOrange");
		WihteQuality.gameObject.SetActive(false);
		BuleQuality.gameObject.SetActive(false);
		GreenQuality.gameObject.SetActive(false);
		PurpleQuality.gameObject.SetActive(false);
		OrangeQuality.gameObject.SetActive(false);
		if(pet.quality == 1){
			WihteQuality.gameObject.SetActive(true);
		}else if(pet.quality == 2){
			GreenQuality.gameObject.SetActive(true);
		}else if(pet.quality == 3){
			BuleQuality.gameObject.SetActive(true);
		}else if(pet.quality == 4){
			PurpleQuality.gameObject.SetActive(true);
		}else if (pet.quality == 5){
			OrangeQuality.gameObject.SetActive(true);
		}
	}
}
