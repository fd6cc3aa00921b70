/*
 * Shows one pet card in the selectable pet list and forwards clicks on it to the seat controller.
 * Init fills the level text, head icon, frame, quality sprite, star row and fight mark from a
 * PetBaseInfoDto. The fight mark depends on the formation screen's current PVE or PVP state.
 * Clicking the card selects its pet and asks the seat list to play that pet's attack.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using common;
using MuscClip;
using GameLogical.Guide;


public class PVXPetItem : MonoBehaviour
{
    private UISprite m_icon;
    private UILabel m_Lv;
	private GameObject m_qualiy;
	
    /// <summary>
    /// Set by Init; GetId and OnClick read it, so Init must run before either is used.
    /// </summary>
    private PetBaseInfoDto m_curdata;
    

    // Use this for initialization
    public void Init(PetBaseInfoDto data)
    {
        m_curdata = data;
        transform.FindChild("Out/lv").GetComponent<UILabel>().text = "lv" + data.lv.ToString();
        m_qualiy = transform.FindChild("Out/quality").gameObject;
        m_qualiy.SetActive(false);
        transform.FindChild("Out/zhiye").gameObject.SetActive(true);
        UIAtlas atlas;
        string spriteValue;
        // The atlas comes from the icon table by petBaseId, while the sprite name comes from the
        // resource row for imageId.
        ResourceMoudleData res = fileMgr.GetInstance().GetData(data.imageId, CsvType.CSV_TYPE_RESOUCE) as ResourceMoudleData;
        gameGlobal.g_IconData.GetData(IconType.Pet, data.petBaseId, out atlas, out spriteValue);
        transform.FindChild("Mid/petIcon").GetComponent<UISprite>().atlas = atlas;
        transform.FindChild("Mid/petIcon").GetComponent<UISprite>().spriteName = res.headName;
        CommonFunction.SetFrame(transform.FindChild("Inside/Frame").GetComponent<UISprite>(), data.quality);
        m_qualiy.GetComponent<UISprite>().spriteName = "quality00" + data.quality.ToString();
		transform.FindChild("Out/Evolv").gameObject.SetActive(false);
		transform.FindChild("Out/zhiye").gameObject.SetActive(false);
        // All five stars are reset to the origin and hidden, then the first starLv are shown.
        // repositionNow makes the UIGrid re-lay them out.
        for (int a = 1; a <= 5; a++)
        {
            transform.FindChild("Out/Star/star" + a.ToString()).localPosition = new Vector3(0, 0, 0);
            transform.FindChild("Out/Star/star" + a.ToString()).gameObject.SetActive(false);
        }

        for (int a = 1; a <= data.starLv; a++)
        {
            transform.FindChild("Out/Star/star" + a.ToString()).gameObject.SetActive(true);
        }

        transform.FindChild("Out/Star").GetComponent<UIGrid>().repositionNow = true;

        // The fight mark needs both isFight == 1 and the formation data confirming this id in the
        // lineup of the screen's current mode.
        if (gameGlobal.g_FormationUI.GetState() == FormationState.PVE)
        {
            if (data.isFight == 1 && gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(data.id, FormationState.PVE))
            {
                transform.FindChild("Out/fight").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("Out/fight").gameObject.SetActive(false);
            }
        }
        else if (gameGlobal.g_FormationUI.GetState() == FormationState.PVP)
        {
            if (data.isFight == 1 && gameGlobal.g_FormationUI.m_Formationdata.CheckPetdataIsFight(data.id, FormationState.PVP))
            {
                transform.FindChild("Out/fight").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("Out/fight").gameObject.SetActive(false);
            }
        }
    }

    public void ClreaData()
    {
        GameObject.Destroy(gameObject);
    }


    /// <summary>
    /// Loops the selection animation and sets the sprite sort order to 2. It also posts a guide
    /// check message while a guide is active.
    /// </summary>
    public void ShowSelect()
    {
        transform.FindChild("Choice").gameObject.SetActive(true);
        transform.FindChild("Choice/creature").GetComponent<Animation>().wrapMode = WrapMode.Loop;
        transform.FindChild("Choice/creature").GetComponent<Animation>().Play("effect");
        transform.FindChild("Choice/creature").GetComponent<Bass2D.Amin_2D_Ex>().mSortOrder = 2;

        if (NewPlayerGuide.isGuide)
        {
            GuideCheckMessage msg = new GuideCheckMessage();
            NewPlayerGuide.GetInstance().OnMessage(msg);
        }
    }

    public void StopSelect()
    {
        transform.FindChild("Choice").gameObject.SetActive(false);
    }

    /// <summary>
    /// NGUI sends OnClick to the clicked card. Setting the selected item first lets the seat list
    /// find the same id.
    /// </summary>
    void OnClick()
    {
        MusicClipMgr.GetInstance().MusicClips("UI034");

        gameGlobal.g_FormationUI.m_petCtronl.SetCurSelectPetItem(m_curdata.id);
        gameGlobal.g_FormationUI.m_petCtronl.m_petList.ShowSelectPet(m_curdata.id);
    }

    public string GetId()
    {
        return m_curdata.id;
    }
}
