/*
 * Shows the end-of-level result panel and freezes game time while it is open. Init must run before
 * show or hide, because both use the button references it finds. For a normal level, flags in
 * pveResultData decide whether the item box and the bag and sell buttons appear. In
 * monster-invasion mode both buttons stay hidden. On hide, a normal level may first ask the server
 * to move the dropped box into the pack, then time resumes.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;
using GameMessgeHandle;

public class LevelResultUI : UIBass
{
    /// <summary>
    /// When true, show hides both buttons and hide skips the box-into-pack request; hide then
    /// resets this flag to false.
    /// </summary>
    public bool m_bIsMonsterInvasion = false;

    GameObject openBagButton;
    GameObject sellButton;
    public LevelResultUI()
    {
        
    }

    // Use this for initialization
    public void Init()
    {
        // OnClick tells the buttons apart by GameObject name, so these children must stay named
        // "openBagButton" and "sellButton".
        sellButton = transform.FindChild("Panel/sellButton").gameObject;
        openBagButton = transform.FindChild("Panel/openBagButton").gameObject;

        // Each call to Init adds another handler, so calling it more than once fires OnClick more
        // than once per click.
        UIEventListener.Get(openBagButton).onClick += OnClick;
        UIEventListener.Get(sellButton).onClick += OnClick;
    }

    public override void show()
    {
        if (!m_bIsMonsterInvasion)
        {
            if (AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData != null)
            {
                // An isDropBox of 1 shows the item box. An isIntoPack of 0 means the drops are not
                // yet in the pack, so the bag and sell buttons are offered.
                transform.FindChild("Panel/itemBox").gameObject.SetActive(1 == AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.isDropBox);
                openBagButton.SetActive(0 == AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.isIntoPack);
                sellButton.SetActive(0 == AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData.isIntoPack);
            }
            // A timeScale of 0 stops time-scaled updates while the panel is open; hide sets it
            // back to 1.
            Time.timeScale = 0.0f;
        }
        else
        {
            openBagButton.SetActive(false);
            sellButton.SetActive(false);
            Time.timeScale = 0.0f;
        }
        gameObject.SetActive(true);
    }

    public override void hide()
    {
        if (!m_bIsMonsterInvasion)
        {
            PlayerPackDto bagInfo = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto;
            PVEInfoDto pveInfo = AppUtility.Singleton<GameDataCenter>.GetInstance().pveResultData;
            if (pveInfo != null && bagInfo != null)
            {
                // For example, a packCount of 20 with 18 items sends the request, while 20 with 20
                // items sends nothing.
                if (pveInfo.isIntoPack == 0 && bagInfo.packCount != bagInfo.itemDtoList.Count)
                {
                    Dictionary<string, object> param = new Dictionary<string, object>();
                    main.SendNetMessage(PackageMessageRegister.BOX_INTO_PACK, param);
                }
            }
            Time.timeScale = 1.0f;
        }
        else
        {
            Time.timeScale = 1.0f;
            m_bIsMonsterInvasion = false;
        }
        gameObject.SetActive(false);
    }

    void OnClick(GameObject go)
    {
        if (go.name.Equals("openBagButton"))
        {
            // hide runs before SHOW_PACK_ITEMS is sent, so it may send BOX_INTO_PACK first.
            gameGlobal.g_PackageUI.sourcePanel = this;
            hide();
            main.SendNetMessage(PackageMessageRegister.SHOW_PACK_ITEMS, null);
        }
        else if (go.name.Equals("sellButton"))
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            main.SendNetMessage(PackageMessageRegister.SELL_NO_PACK_BOX, param);
        }
    }
}
