/*
 * Lists the pack items of the pet-gem type as icons and records the tapped one as the gem for
 * equipment strengthening. On Ok or Return it hides itself and reopens the screen that m_bGemType
 * selects. Init can be called each time the panel opens, because it rebuilds the grid from current
 * pack data.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogical;

/// <summary>
/// 选择宝石界面：列出背包里的宝石，选中一个后回到镶嵌界面
/// </summary>
public class SelectGemPanel : UIBass
{
    public enum GemType
    {
        GEM_TYPE_PET,       //宠物宝石
    }

    //宠物宝石在背包中的物品类型
    public const int PET_GEM_ITEM_TYPE = 8;

    //是否从玩家装备界面打开（否则为宠物装备强化界面）
    public bool m_bGemType;
    //是否选中了宝石
    public bool isSelect;

    private Transform m_grid;
    private List<ItemDto> m_gemList = new List<ItemDto>();
    private GameObject m_curItem;

    /// <summary>
    /// 按宝石类型生成宝石列表
    /// </summary>
    public void Init(GemType type)
    {
        // Finding the grid doubles as a first-call guard, so the button handlers are subscribed
        // once and repeated Init calls don't stack them.
        if (m_grid == null)
        {
            m_grid = transform.FindChild("GemList/Grid");
            UIEventListener.Get(transform.FindChild("OkButton").gameObject).onClick += OnClick;
            UIEventListener.Get(transform.FindChild("ReturnButton").gameObject).onClick += OnClick;
        }
        isSelect = false;
        m_curItem = null;

        // Walks backwards because detaching changes child indices. Children are detached before
        // Destroy because Destroy only takes effect at frame end, and the grid reposition below
        // would otherwise still count them.
        for (int i = m_grid.childCount - 1; i >= 0; i--)
        {
            Transform child = m_grid.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }

        m_gemList.Clear();
        int itemType = PET_GEM_ITEM_TYPE;
        foreach (ItemDto item in AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList)
        {
            if (item != null && item.type == itemType)
            {
                m_gemList.Add(item);
            }
        }

        for (int i = 0; i < m_gemList.Count; i++)
        {
            GameObject gem = NGUITools.AddChild(m_grid.gameObject, gameGlobal.g_IconData.CommonObjectItem);
            // The name is the index into m_gemList, which OnSelectGem parses back to find the
            // item.
            gem.name = i.ToString();
            UIAtlas atlas;
            string sprite;
            gameGlobal.g_IconData.GetData(IconType.Item, m_gemList[i].itemconfigId, out atlas, out sprite);
            gem.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            gem.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = sprite;
            gem.transform.FindChild("Count").GetComponent<UILabel>().text = m_gemList[i].count.ToString();
            gem.transform.FindChild("Choice").gameObject.SetActive(false);
            UIEventListener.Get(gem).onClick += OnSelectGem;
        }
        m_grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void OnSelectGem(GameObject go)
    {
        AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        if (m_curItem != null)
        {
            m_curItem.transform.FindChild("Choice").gameObject.SetActive(false);
        }
        m_curItem = go;
        m_curItem.transform.FindChild("Choice").gameObject.SetActive(true);
        // The choice goes into the shared strengthening data at once, before Ok is pressed.
        AppUtility.Singleton<GameDataCenter>.GetInstance().m_equipStrDat.gemID = m_gemList[int.Parse(go.name)];
        isSelect = true;
    }

    private void OnClick(GameObject go)
    {
        gameGlobal.ClickEffect(go);
        if (go.name.Equals("ReturnButton"))
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.BackButtonSound);
            // Return only clears isSelect; whatever OnSelectGem stored in m_equipStrDat is left as
            // it was.
            isSelect = false;
        }
        else
        {
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MuscClip.MusicClipMgr.MusicType.ClickButtonSound);
        }
        // Both buttons close the panel. If m_bGemType is true, the player info screen reopens; if
        // false, the equipment strengthening screen does.
        hide();
        //回到打开选择的界面
        if (m_bGemType)
        {
            gameGlobal.g_PlayerInfoUI.show();
        }
        else
        {
            gameGlobal.g_StrengthenEQP.show();
        }
    }
}
