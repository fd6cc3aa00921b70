/*
 * Fills a pet attribute panel under the given transform with the stats of the data center's
 * currently selected pet. The constructor first looks up every label and sprite by child path,
 * then writes the values once. The panel therefore shows a snapshot taken at construction, and
 * nothing in this class refreshes it later.
 */
using UnityEngine;

public class PetAttribute
{
    public Transform parent;
    public UILabel wind;
    public UILabel water;
    public UILabel fire;
    public UILabel ground;
    public UILabel dark;
    public UILabel light;
    public UILabel attack;
    public UISprite expBar;
    public UILabel quality;
    public UILabel level;
    public UISprite qualityIcon;
    public UILabel petname;
    public PetAttribute(Transform parent)
	{
		this.parent = parent;
		Init();
		SetAttribute();
	}

	void  Init ()
	{
		wind = parent.FindChild("AttrPanel/wind").GetComponent<UILabel>();
		water = parent.FindChild("AttrPanel/water").GetComponent<UILabel>();
		fire = parent.FindChild("AttrPanel/fire").GetComponent<UILabel>();
		ground = parent.FindChild("AttrPanel/ground").GetComponent<UILabel>();
		dark = parent.FindChild("AttrPanel/dark").GetComponent<UILabel>();
		light = parent.FindChild("AttrPanel/light").GetComponent<UILabel>();
		attack = parent.FindChild("Panel/attack").GetComponent<UILabel>();
		expBar = parent.FindChild("Panel/exp").GetComponent<UISprite>();
		quality = parent.FindChild("Panel/quality").GetComponent<UILabel>();
		level = parent.FindChild("Panel/Level").GetComponent<UILabel>();
		qualityIcon= parent.FindChild("Panel/qualityIcon").GetComponent<UISprite>();
   		petname= parent.FindChild("Panel/petname").GetComponent<UILabel>();
	}

	void  SetAttribute ()
	{
        GameLogical.GameEnitity.PetDto curSelectPet = AppUtility.Singleton<GameLogical.GameDataCenter>.GetInstance().curSelectPet;
		wind.text = curSelectPet.wind.ToString();
		// Label and field names differ: the water label shows ice, ground shows earth and dark
		// shows thunder.
		water.text = curSelectPet.ice.ToString();
		fire.text = curSelectPet.fire.ToString();
		ground.text = curSelectPet.earth.ToString();
		dark.text = curSelectPet.thunder.ToString();
		light.text = curSelectPet.light.ToString();
		attack.text = curSelectPet.fightPower.ToString();
		// Without a max exp the width stays 0.0001, which the int cast turns into 0, and the
		// division by zero is never reached.
		float width = 0.0001f;
        if (curSelectPet.maxExp != 0)
        {
            // The bar spans 140 at full exp. For example, curExp 50 and maxExp 200 give 0.25 * 140
            // = 35, and the cast yields a width of 35.
            width = ((float)curSelectPet.curExp / (float)curSelectPet.maxExp) * 140f + 0.0001f;
        }
		expBar.width = (int)width;
        common.DictionaryData attrxx = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(79, common.CsvType.CSV_TYPE_DICTIONARY) as common.DictionaryData;
        petname.text = curSelectPet.name;
        if (curSelectPet.refineryCount > 0)
        {
            // A refined pet shows its count after the name, so a count of 2 gives "name+2".
            petname.text = petname.text + "+" + curSelectPet.refineryCount;
        }
        level.text = curSelectPet.lv.ToString();
        // The quality number is appended to "quality00", so quality 3 selects the sprite
        // "quality003".
        qualityIcon.spriteName = "quality00" + curSelectPet.quality;
	}
}
