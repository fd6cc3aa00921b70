/*
 * Drives one slot in the sign-in reward row. Init binds a prefab, places it horizontally by index,
 * and caches its labels, icon, signed flag and background; it also adds a hidden effect.
 * Subclasses fill the slot through ShowItem, which stores the reward data and uses the sign-in
 * check day to choose how the slot looks. ShowPower compares the check day with the days of two
 * rewards to play the effect and add zero, three or six power sprites. Init must run first,
 * because ShowItem and ShowPower both use the children it caches.
 */
using UnityEngine;
using Bass2D;
using GameLogical;

public abstract class SignInItemReward
{
    protected UIAtlas m_atlas;
    private int m_index;

    /// <summary>
    /// Spreads 530 units over the gaps between resources with integer division, so six resources
    /// give 530 / 5 = 106 per step.
    /// </summary>
    private int m_width = 530 / (GameDataCenter.GetInstance().signIn.resourcesList.Count - 1);

    private int m_firstx = -296;
    // power x offset	 
    protected int m_powerx = 47;

    protected UILabel m_day;
    protected UILabel m_Cout;

    protected UISprite m_icon;
    protected GameObject m_flag;

    protected Transform m_Item;

    protected RewardDto m_CurData;

    protected GameObject m_effect;

    protected GameObject m_full;
	protected SignInItemReward()
	{
	}

	public void Init(Transform prefab, int index)
	{
        m_index = index;
        m_Item = prefab;
        prefab.name = "Item00" + index.ToString();
        // X starts at m_firstx and advances by m_width per index, plus a 10-unit gap for each
        // index after the first; index 2 with width 106 gives -296 + 212 + 10 = -74.
        prefab.transform.localPosition = new Vector3(m_firstx + m_width * index + (index - 1) * 10, prefab.transform.localPosition.y, prefab.transform.localPosition.z);

        m_day = prefab.transform.FindChild("NeedDate").GetComponent<UILabel>();
        m_Cout = prefab.transform.FindChild("Num").GetComponent<UILabel>();
        m_icon = prefab.transform.FindChild("ReWard").GetComponent<UISprite>();

        m_atlas = m_icon.atlas;

        m_flag = prefab.transform.FindChild("Flag/signed").gameObject;

        m_full = prefab.transform.FindChild("RewardBack").gameObject;
        // The background starts hidden, and ShowItem turns it on for past or current days.
        m_full.SetActive(false);

        m_effect = NGUITools.AddChild(prefab.gameObject, gameGlobal.g_signIn.m_upeffect);
        m_effect.transform.localPosition = new Vector3(0, 5, -1);
        m_effect.SetActive(false);
	}

	public Transform GetTransform()
	{
		return m_Item;
	}

	public void SetLocalPositionX(int x)
	{
		m_Item.localPosition = new Vector3(m_Item.localPosition.x + x, m_Item.localPosition.y, m_Item.localPosition.z);
	}

	public int GetItemType()
	{
		return m_CurData.type;
	}

    public abstract void ShowItem(RewardDto data);

    public void ShowPower(RewardDto dataBef, RewardDto dataH)
    {
        int itemIndex = 0;
        int count = 0;
        m_effect.SetActive(false);

        // The effect plays only when the check day equals dataBef's day exactly.
        if (GameDataCenter.GetInstance().signIn.checkDay == dataBef.day)
        {
            m_effect.SetActive(true);
            m_effect.transform.FindChild("creature").GetComponent<Amin_2D_Ex>().mSortOrder = 2;
            m_effect.transform.FindChild("creature").GetComponent<Animation>().Play("effect");

        }

        // Picks 1 when the check day is past dataBef but before dataH, 2 when it reaches or passes
        // dataH, and otherwise stays 0.
        if (GameDataCenter.GetInstance().signIn.checkDay > dataBef.day)
        {
            if (GameDataCenter.GetInstance().signIn.checkDay < dataH.day)
            {
                itemIndex = 1;
            }
            else
            {
                itemIndex = 2;
            }
        }

        
        switch (itemIndex)
        {
            case 0:
                count = 0;
                break;
            case 1:
                count = 3;
                break;
            case 2:
                count = 6;
                break;
            default:
                count = 0;
                break;

        }

        if (itemIndex > 0)
        {
            for (int i = 0; i < count; ++i)
            {
                UISprite sprite = NGUITools.AddSprite(m_Item.gameObject, m_atlas, "power");

                sprite.width = 10;
                sprite.height = 18;

                // Sprites sit 9.5 apart starting at m_powerx, so six of them run from x 47 to
                // 94.5.
                sprite.transform.localPosition = new Vector3(m_powerx + i * 9.5f, 5.5f, 0);

                sprite.depth = 6;
            }
        }
    }
}

public class GoldReward : SignInItemReward
{
    public GoldReward()
    {
    }

    public override void ShowItem(RewardDto data)
    {
        m_CurData = data;
        m_day.text = data.day.ToString() + gameGlobal.GetStr(64);
        m_Cout.text = data.param.ToString();
        m_icon.spriteName = "gold";
        // A past day shows the signed flag and the background, while the current day shows only
        // the background.
        if (GameDataCenter.GetInstance().signIn.checkDay > data.day)
        {
            m_flag.gameObject.SetActive(true);
            m_full.SetActive(true);
        }
        else
        {
            if (GameDataCenter.GetInstance().signIn.checkDay == data.day)
            {
                m_full.SetActive(true);
            }
            m_flag.gameObject.SetActive(false);
        }
    }
}
