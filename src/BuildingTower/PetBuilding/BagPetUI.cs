/*
 * Fills a pet bag panel: show() clears the grid under bagPetTable, adds one "showPetElement" item
 * per entry of petBassList, finds the stat TextMesh labels and activates the panel. SelectPet()
 * previews the data center's curSelectPet, resolving its model through the monster table and then
 * the resource table, and writes its stats into the labels show() found, so show() should run
 * first.
 */
using UnityEngine;
using common;
using GameLogical.GameEnitity;
using GameLogical;

public class BagPetUI : UIBass
{
	public GameObject bagPetTable;
	public int selectPetIndex;
	// show petProperty
	public TextMesh attackText;
	public TextMesh bloodText;
	public TextMesh spellText;
	public TextMesh critText;
	public TextMesh duckText;
	public TextMesh levelText;
	public TextMesh nameText;	
	public BagPetUI()
	{
	}

	public override void show()
	{
		selectPetIndex = -1;
		// Indexing by position works because Destroy is deferred to the end of the frame, so the
		// child count does not change while this loop runs.
		for (int i = 0; i < bagPetTable.transform.GetChildCount(); i++)
		{
			GameObject.Destroy(bagPetTable.transform.GetChild(i).gameObject);
		}
		
		for (int i = 0; i < AppUtility.Singleton<GameDataCenter>.GetInstance().petBassList.Count; i++)
		{
		   GameObject tempNew = gameGlobal.g_rescoureMgr.GetGameObjectResource("showPetElement");
		   AppUtility.Singleton<debug>.GetInstance().CheckNotNull(tempNew);
			GameObject go = GameObject.Instantiate(tempNew) as GameObject;
			go.transform.parent = bagPetTable.transform;
			go.transform.localScale = Vector3.one * 0.05f;
			go.transform.localPosition = Vector3.zero;
			bagPetButton bagPetBut = go.GetComponent("bagPetButton") as bagPetButton;
			// Each element is told its position in petBassList before AddShowPet runs.
			bagPetBut.index = i;
			bagPetBut.AddShowPet();
		}
		
		UITable table = bagPetTable.GetComponent("UITable") as UITable;
		table.repositionNow = true;
		// The labels are looked up again on every show() from fixed child paths, and SelectPet()
		// writes its stats through these fields.
		GameObject resGo = transform.FindChild("AnchorLeft/TextFiled").gameObject;
		attackText = resGo.transform.FindChild("Attack").GetComponent("TextMesh") as TextMesh;
		bloodText = resGo.transform.FindChild("blood").GetComponent("TextMesh") as TextMesh;
		spellText = resGo.transform.FindChild("spell").GetComponent("TextMesh") as TextMesh;
		critText = resGo.transform.FindChild("heavyHit").GetComponent("TextMesh") as TextMesh;
		duckText = resGo.transform.FindChild("duck").GetComponent("TextMesh") as TextMesh;
		levelText = resGo.transform.FindChild("level").GetComponent("TextMesh") as TextMesh;
		nameText = resGo.transform.FindChild("name").GetComponent("TextMesh") as TextMesh;
		this.gameObject.SetActive(true);
		
	}
	
	public void SelectPet()
	{
		GameLogical.GameEnitity.PetDto pet = AppUtility.Singleton<GameDataCenter>.GetInstance().curSelectPet;
		AppUtility.Singleton<debug>.GetInstance().CheckNotNull(pet);
		// imageId keys the monster table, whose resourceID keys the resource table holding the
		// prefab path; a miss in either logs an error and leaves the current preview and labels as
		// they were.
		if (!AppUtility.Singleton<fileMgr>.GetInstance().monsterCsvData.dataDic.ContainsKey(pet.imageId))
		{
		   AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:"+pet.imageId);
		   return;
		}
	
		MonsterMoudleData petMoudle = AppUtility.Singleton<fileMgr>.GetInstance().monsterCsvData.dataDic[pet.imageId] as MonsterMoudleData;
	
		if (!AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic.ContainsKey(petMoudle.resourceID))
		{
		   AppUtility.Singleton<debug>.GetInstance().Error("Can not find resouce:"+petMoudle.resourceID);
		   return;
		}
		
		ResourceMoudleData resMoudle = AppUtility.Singleton<fileMgr>.GetInstance().resouceCsvData.dataDic[petMoudle.resourceID] as ResourceMoudleData;
		GameObject tempRes = gameGlobal.g_rescoureMgr.GetGameObjectResource(resMoudle.path);
		AppUtility.Singleton<debug>.GetInstance().CheckNotNull(tempRes);
		GameObject temp = tempRes.transform.FindChild(gameGlobal.CREATURE).gameObject;
		    
		AppUtility.Singleton<debug>.GetInstance().CheckNotNull(temp);
		// Removes the previous preview so that only the new model remains once Destroy takes
		// effect.
		if (transform.FindChild("AnchorLeft/showSelectPet").childCount != 0)
		{
			Destroy(transform.FindChild("AnchorLeft/showSelectPet").GetChild(0).gameObject);
		}
	
		GameObject petObj = GameObject.Instantiate(temp) as GameObject;
		Vector3 vec3;
		vec3 = new Vector3();
		// The local scale is saved and restored because assigning transform.parent keeps the world
		// transform, which would change the model's local scale under the new parent.
		vec3 = petObj.transform.localScale;
		petObj.transform.parent = transform.FindChild("AnchorLeft/showSelectPet");
		petObj.transform.localScale = vec3;
		petObj.transform.localPosition = Vector3.zero;
		petObj.collider.enabled = false;
		
		fileMgr filemrg = AppUtility.Singleton<fileMgr>.GetInstance();
		
		// Dictionary keys 1 to 6 give the label prefixes; for example, if entry 1's str were
		// "Attack" and pet.attack were 30, the label would read "Attack:30".
		DictionaryData attackData = filemrg.dictionaryCsvData.dataDic[1] as DictionaryData;
		attackText.text = attackData.str + ":" + pet.attack + "";
		
		DictionaryData bloodData = filemrg.dictionaryCsvData.dataDic[2] as DictionaryData;
		bloodText.text = bloodData.str + ":" + pet.hp + "";
		
		DictionaryData spellDaya = filemrg.dictionaryCsvData.dataDic[3] as DictionaryData;
		spellText.text = spellDaya.str+":"+pet.spell+"";
		
		DictionaryData critData = filemrg.dictionaryCsvData.dataDic[4] as DictionaryData;
		critText.text = critData.str+":"+pet.crit;
		
		DictionaryData duckData = filemrg.dictionaryCsvData.dataDic[5] as DictionaryData;
		duckText.text = duckData.str+":"+pet.duck;
		
		DictionaryData levelData = filemrg.dictionaryCsvData.dataDic[6] as DictionaryData;
		levelText.text = levelData.str + ":" + pet.lv;
		
		nameText.text = pet.name;
	}
}
