/*
 * Wraps one inventory slot prefab and drives its icon, count, markers and quality frame. The
 * constructor looks up the slot's child label, sprites and frame transforms by name once, and the
 * setters then switch them on and off. SetItemInfo fills the slot from an item record, Setquality
 * picks the coloured frame and ShowSelect toggles the cooldown child. The object keeps no item
 * state of its own. The pop-ups and the treasure chest panel reach its public fields directly, for
 * example to relabel the count or to use the bound sprite as a selection mark.
 */
using GameLogical;
using UnityEngine;

public class GridGameOject
{
    public GameObject parent;
    public UILabel NumLabel;
    public UISprite PackageSprite; //图片
    public UISprite BoundItem;//绑定物品
    public UISprite Dress;//已佩戴
    public Transform m_Background;
    public Transform m_UnlockBackground;//开启背景
    Transform m_BlueFrame;
    Transform m_GreemFrame;
    Transform m_OrangeFrame;
    Transform m_PurpleFrame;
    Transform m_WriteFram;
    Transform m_ShowSelect;//装备cd
    GameObject m_ItemIcon;//物品的模型
    /// <summary>
    /// Each child must exist under parent with exactly these names. The Border child is stored as
    /// the unlocked background. Lookups happen only here, so every later call works on these cached
    /// references.
    /// </summary>
    public GridGameOject(GameObject parent)
    {
        this.parent = parent;//背包物品
        NumLabel = parent.transform.FindChild("Num").GetComponent<UILabel>();
        PackageSprite = parent.transform.FindChild("PackageSprite").GetComponent<UISprite>();
        BoundItem = parent.transform.FindChild("BoundItem").GetComponent<UISprite>();
        Dress = parent.transform.FindChild("Dress").GetComponent<UISprite>();
        m_Background = parent.transform.FindChild("Background");
        m_UnlockBackground = parent.transform.FindChild("Border");
        m_BlueFrame = parent.transform.FindChild("BlueFrame");
        m_GreemFrame = parent.transform.FindChild("GreemFrame");
        m_OrangeFrame = parent.transform.FindChild("OrangeFrame");
        m_PurpleFrame = parent.transform.FindChild("PurpleFrame");
        m_WriteFram = parent.transform.FindChild("WriteFram");
        m_ShowSelect = parent.transform.FindChild("ShowCoolDown");
    }
    /// <summary>
    /// Enables or disables only the icon and count components and leaves their GameObjects active.
    /// The worn marker is hidden whatever the argument is, so a caller must show it again
    /// afterwards if the item is worn.
    /// </summary>
    public void SetActive(bool active)
    {
        PackageSprite.enabled = active;
        NumLabel.enabled = active;
        Dress.gameObject.SetActive(false);
    }
    public void SetItemInfo(ItemDto item)
    {
        // SetActive re-enables components that an earlier empty-slot call may have switched off.
        // It also hides Dress, which the worn branch below shows again.
        SetActive(true);
        //设置图片
        {
            UIAtlas atlas;
            string name;
            // The atlas and the sprite name both come from the icon table, keyed by the item's
            // config id, and are assigned together so the name refers to the atlas just set.
            gameGlobal.g_IconData.GetData(IconType.Item , item.itemconfigId, out atlas, out name);
            PackageSprite.atlas = atlas;
            PackageSprite.spriteName = name;

            PackageSprite.gameObject.SetActive(true);
        }

        //设置数量
        {
            // A count of exactly 1 shows an empty label, so single items carry no number. A count
            // of 3 shows "3", and a count of 0 also shows "0".
            if (item.count != 1)
            {
                NumLabel.text = item.count.ToString();

            }
            else
            {
                NumLabel.text = string.Empty;

            }
            NumLabel.gameObject.SetActive(true);
        }
        //绑定物品
        if (item.isBind == 1)
        {
            // Only the value 1 counts as bound; any other value hides the marker. The sprite
            // component is enabled too, because TreasureChestsPanel uses this sprite's enabled
            // flag as its selection mark and may have switched it off.
            BoundItem.gameObject.SetActive(true);
            BoundItem.enabled = true;

        }
        else
        {
            BoundItem.gameObject.SetActive(false);
        }

        //装备佩戴
        if (item.isEquipment == 1)
        {
            Dress.gameObject.SetActive(true);
        }
        else
        {
            Dress.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides all five frames and the background first, so a change of quality never leaves an
    /// earlier frame visible. Qualities 0 and 1 share the white frame and 5 and 6 share the orange
    /// one. Any value outside 0–6 leaves every frame hidden.
    /// </summary>
    public void Setquality(int quality)
    {
        m_BlueFrame.gameObject.SetActive(false);
        m_GreemFrame.gameObject.SetActive(false);
        m_OrangeFrame.gameObject.SetActive(false);
        m_PurpleFrame.gameObject.SetActive(false);
        m_WriteFram.gameObject.SetActive(false);
        m_Background.gameObject.SetActive(false);
        if (quality == 0)
        {
            m_WriteFram.gameObject.SetActive(true);
        }
        else if (quality == 1)
        {
            m_WriteFram.gameObject.SetActive(true);
        }
        else if (quality == 2)
        {
            m_GreemFrame.gameObject.SetActive(true);
        }
        else if (quality == 3)
        {
            m_BlueFrame.gameObject.SetActive(true);
        }
        else if (quality == 4)
        {
            m_PurpleFrame.gameObject.SetActive(true);
        }
        else if (quality == 5)
        {
            m_OrangeFrame.gameObject.SetActive(true);
        }
        else if (quality == 6)
        {
            m_OrangeFrame.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Toggles the child named ShowCoolDown, so selection and cooldown share one visual.
    /// </summary>
    public void ShowSelect(bool isSelect)
    {
        m_ShowSelect.gameObject.SetActive(isSelect);
    }
    //装备物品的模型
    public void SetItemIcon(ItemDto itemData)
    {
        if (itemData != null)
        {
        }
    }
}
