/*
 * A confirmation popup for buying one shop item: it shows the item's name, its price and, when the
 * item has a config id, its description and icon, and lets the player pick a quantity from a popup
 * list. Start wires the Confirm and Exit buttons to Click, which tells the two apart by the
 * clicked object's name. show has to run before Confirm is pressed, because Click sends the
 * ShopDto that show stored to the shop's BuyItemToSever. hide and show both destroy the icon
 * child. OnSelected swaps the "show" and "hide" children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Resources;
using AppUtility;
using common;
using MuscClip;
using GameLogical;
using GameLogical.GameEnitity;

public class BuyItemScr : MonoBehaviour {

    int price;
    public string  id;
    /// <summary>
    /// Set by show and handed to the shop as-is when Confirm is clicked.
    /// </summary>
    GameLogical.GameEnitity.ShopDto itemData;

    //物品的Icon
    GameObject Icon;
	// Use this for initialization
	void Start () {
        // Both buttons share one handler, so the names "Confirm" and "Exit" in the prefab must
        // match the checks in Click.
        UIEventListener.Get(transform.FindChild("ButtonPanel/Confirm").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("ButtonPanel/Exit").gameObject).onClick += Click;
	}
    public void show(GameLogical.GameEnitity.ShopDto data,int price)
    {
        //如果在销毁存在，直接销毁。防止有内存泄漏
        if (Icon != null)
        {
            UnityEngine.GameObject.DestroyObject(Icon);
        }
        // The shop is given this popup before it is activated and filled in.
        gameGlobal.g_Shop.ShowTips(gameObject);
        this.price = price;
        itemData = data;
        id = data.id;
        gameObject.SetActive(true);
        transform.FindChild("ButtonPanel/ItemName").GetComponent<UILabel>().text = data.itemName;
        transform.FindChild("ButtonPanel/TokenNum").GetComponent<UILabel>().text = price.ToString();

        // A positive config id takes the item-table path: description, icon prefab and quality
        // frame. Any other id reuses the item name as the info text and picks a different
        // background sprite.
        if (data.itemConfigId > 0)
        {
            ItemMoudleData item = fileMgr.GetInstance().GetData(data.itemConfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
            transform.FindChild("ButtonPanel/ItemInfo").GetComponent<UILabel>().text = item.describe;
            UIAtlas atlas;
            string name;
            // GetData returns the icon prefab to clone and also gives back, through out
            // parameters, the atlas and sprite name that are applied to the clone's Sprite child
            // below.
            Icon = NGUITools.AddChild(transform.FindChild("ButtonPanel/IconPanel").gameObject, gameGlobal.g_IconData.GetData(IconType.Item, data.itemConfigId,out atlas,out name));
            // The panel is at depth 7, the frame at 9 and the sprite at 10, so the item sprite
            // draws above its frame.
            Icon.GetComponent<UIPanel>().depth = 7;
            CommonFunction.SetFrame(Icon.transform.FindChild("Frame").GetComponent<UISprite>(), item.quality);
            Icon.transform.FindChild("Frame").GetComponent<UISprite>().depth = 9;
            Icon.transform.FindChild("Sprite").GetComponent<UISprite>().atlas = atlas;
            Icon.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = name;
            Icon.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 10;
            transform.FindChild("ButtonPanel/wupinBack").GetComponent<UISprite>().spriteName = "wupinBack";
        }
        else
        {
            transform.FindChild("ButtonPanel/ItemInfo").GetComponent<UILabel>().text = data.itemName;
            transform.FindChild("ButtonPanel/wupinBack").GetComponent<UISprite>().spriteName = "UI_qiandao_003";
        }

    }
    public void hide()
    {
        if (Icon != null)
        {
            UnityEngine.GameObject.DestroyObject(Icon);
        }
        gameObject.SetActive(false);
    }
    void Click(GameObject go)
    {
        if (go.name.Equals("Confirm"))
        {
            // The quantity is parsed from the popup list's current text, and int.Parse throws if
            // that text is not a number. This path passes 1 and no user list, while the gift
            // confirmation passes 2 with friend ids.
            gameGlobal.g_Shop.BuyItemToSever(itemData, int.Parse(transform.FindChild("ButtonPanel/Popup List").GetComponent<UIPopupList>().value), 1, null);
            hide();
            gameGlobal.g_tipOneButtom.ShowById(100);
            AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.YellowSound);
        }
        else if (go.name.Equals("Exit"))
        {
            hide();
			AppUtility.Singleton<MuscClip.MusicClipMgr>.GetInstance().MusicClips(MusicClipMgr.MusicType.ClickButtonSound);
        }
        // The click effect runs for any clicked object, whether or not it matched a branch.
        gameGlobal.ClickEffect(go);
    }
    /// <summary>
    /// The flag turns on exactly one of the "show" and "hide" children.
    /// </summary>
    public void OnSelected(bool flag)
    {
        if (flag)
        {
            transform.FindChild("show").gameObject.SetActive(true);
            transform.FindChild("hide").gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild("show").gameObject.SetActive(false);
            transform.FindChild("hide").gameObject.SetActive(true);
        }
       
    }
}
