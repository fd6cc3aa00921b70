/*
 * Static helpers shared by the game's NGUI screens. They pick frame sprites from a quality number,
 * toggle tab-button colliders and clone item, pet and skill templates from the global icon data.
 * They also order the player's pack items, clear a container's children, send a pet detail request
 * and fill pet and item cells. The class keeps no state of its own; its methods read
 * gameGlobal.g_IconData and the GameDataCenter singleton, so those must be filled before the
 * methods that use them are called.
 */
using UnityEngine;
using GameLogical;
using GameLogical.GameEnitity;
using System.Collections.Generic;

public class CommonFunction
{
    /// <summary>
    /// Maps quality 1 to 5 onto a frame sprite name; any other value, including 0, leaves the
    /// sprite's current name untouched.
    /// </summary>
    public static void SetFrame(UISprite frame,int quality)
    {
        switch(quality)
        {
            case 1:
                frame.spriteName = "WriteFram";
                break;
            case 2:
                frame.spriteName = "GreemFrame";
                break;
            case 3:
                frame.spriteName = "BlueFrame";
                break;
            case 4:
                frame.spriteName = "PurpleFrame";
                break;
            case 5:
                frame.spriteName = "OrangeFrame";
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 设置按钮页效果
    /// </summary>
    public static void SetPageClick(string name,GameObject ob1,GameObject ob2, GameObject ob3,GameObject ob4,GameObject ob5)
    {
        // Disables the collider of the tab whose name matches so the open tab cannot be clicked
        // again, and enables every other non-null tab. Checks run from ob1 to ob5, so if two tabs
        // share a name the earlier one wins; a name that matches no tab changes nothing. Example
        // with three tabs and name equal to ob2.name: ob1 on, ob2 off, ob3 on.
        if (name == ob1.name)
        {
           
            ob1.GetComponent <BoxCollider>().enabled =false;
            ob2.GetComponent<BoxCollider>().enabled = true;
            if (ob3 != null)
            {
                ob3.GetComponent<BoxCollider>().enabled = true;
            }
            if (ob4 != null)
            {
                ob4.GetComponent<BoxCollider>().enabled = true;
            }
            if (ob5 != null)
            {
                ob5.GetComponent<BoxCollider>().enabled = true;
            }
      
        }else if (name == ob2.name)
        {
            ob1.GetComponent<BoxCollider>().enabled = true;
            ob2.GetComponent<BoxCollider>().enabled = false;
            if (ob3 != null)
            {
                ob3.GetComponent<BoxCollider>().enabled = true;
            }
            if (ob4 != null)
            {
                ob4.GetComponent<BoxCollider>().enabled = true;
            }
            if (ob5 != null)
            {
                ob5.GetComponent<BoxCollider>().enabled = true;
            }
        }else if (ob3 != null && name == ob3.name)
        {
            ob1.GetComponent<BoxCollider>().enabled = true;
            ob2.GetComponent<BoxCollider>().enabled = true;
            ob3.GetComponent<BoxCollider>().enabled = false;
            if (ob4 != null)
            {
                ob4.GetComponent<BoxCollider>().enabled = true;
            }
            if (ob5 != null)
            {
                ob5.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else if (ob4 != null && name == ob4.name)
        {
            ob1.GetComponent<BoxCollider>().enabled = true;
            ob2.GetComponent<BoxCollider>().enabled = true;
            ob3.GetComponent<BoxCollider>().enabled = true;
            ob4.GetComponent<BoxCollider>().enabled = false;
            if (ob5 != null)
            {
                ob5.GetComponent<BoxCollider>().enabled = true;
            }
        }else if (ob5 != null && name == ob5.name)
        {
            ob1.GetComponent<BoxCollider>().enabled = true;
            ob2.GetComponent<BoxCollider>().enabled = true;
            ob3.GetComponent<BoxCollider>().enabled = true;
            ob4.GetComponent<BoxCollider>().enabled = true;
            ob5.GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// The shorter overloads fill the unused tab slots with null, which the full version skips.
    /// </summary>
    public static void SetPageClick(string name, GameObject ob1, GameObject ob2)
    {
        SetPageClick(name, ob1, ob2, null, null,null);
     
    }
    public static void SetPageClick(string name, GameObject ob1, GameObject ob2, GameObject ob3)
    {
        SetPageClick(name, ob1, ob2, ob3, null, null);
    }
    public static void SetPageClick(string name, GameObject ob1, GameObject ob2, GameObject ob3,GameObject ob4)
    {
        SetPageClick(name, ob1, ob2, ob3, ob4, null);
    }

    #region 在item容器Banner中创新生成出实例化的Item
    /// <summary>
    /// 获取item容器和克隆item控件，
    /// </summary>
    /// <param name="parent">父容器</param>
    /// <param name="Type">改变Type类型来创建不同种的Item 0：物品 1：精灵 2：技能</param>
    /// <param name="isInist">不需克隆只返回GameObjec则填false</param>
    public static GameObject InistItems(Transform parent, int Type, bool isInist)
    {
        GameObject ob = null;
        GameObject cloneOb = null;

        // Type selects the template prefab: 0 item, 1 pet, 2 skill. Any other value leaves cloneOb
        // null and ends in the log-and-null branch below.
        switch (Type)
        {
            case 0:
                cloneOb = gameGlobal.g_IconData.CommonObjectItem;
                break;
            case 1:
                cloneOb = gameGlobal.g_IconData.CommonPetItem;
                break;
            case 2:
                cloneOb = gameGlobal.g_IconData.CommonSkillItem;
                break;
        }
        if (cloneOb != null)
        {
            // When isInist is true a new instance is created and optionally attached to parent.
            // When it is false the shared template itself is returned, so changes made to it by
            // the caller affect every later clone.
            if (isInist)
            {
                ob = GameObject.Instantiate(cloneOb) as GameObject;
                if (parent != null)
                {
                    ob.transform.parent = parent;
                }
                return ob;
            }
            else
            {
                return cloneOb;
            }
        }
        else
        {
            // Unknown Type values are only logged; callers receive null and must check it.
            AppUtility.Singleton<common.debug>.GetInstance().Log(" Function name 'InistItems' has a wrong parameter 'Type'");
            return null;
        }

    }
    public static GameObject InistItems(int Type, bool isInist)
    {
        return InistItems(null, Type, isInist);
    }

    /// <summary>
    /// Returns the raw template without instantiating it.
    /// </summary>
    public static GameObject InistItems(int Type)
    {
        return InistItems(null, Type, false);
    }
    #endregion

    #region 
    /// <summary>
    /// 按品质降序返回物品信息
    /// </summary>
    public static List<ItemDto> SortItemByQuality
    {
        get
        {
            // Groups pack items by type 1 to 7 in that order, with type 8 and every out-of-range
            // type (below 1 or above 8) gathered into the last group. Within each group items are
            // ordered by quality from 5 down to 0. Example: items (type 1, q1), (type 2, q3),
            // (type 1, q4) come out as (1, q4), (1, q1), (2, q3).
            List<ItemDto> newlist = new List<ItemDto>();
            for (int i = 1; i <= 8; i++)
            {
                List<ItemDto> tempList = new List<ItemDto>();
                for (int j = 0; j < AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Count; j++)
                {
                    int type = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j].type;
                    if (type==i || (i == 8 && (type < 1 || type > 8)))
                    {
                        tempList.Add(AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList[j]);
                    }
                }
                /***
                 * 按品质降序排序
                 * **/
                for (int k = 5; k >= 0; k--)
                {
                    for (int q = 0; q < tempList.Count; q++)
                    {
                        // Only qualities 0 to 5 are matched here, so an item whose quality lies
                        // outside that range is not placed in the returned list. Items of equal
                        // quality keep their pack order.
                        if (k==tempList[q].quality)
                        {
                            newlist.Add(tempList[q]);
                        }
                    }
                }
                tempList.Clear();
            }
            return newlist;
        }
    }
    #endregion

    /// <summary>
    /// 清空Transform子物体，留下leaveObj
    /// </summary>
    public static void DestorChildren(Transform parent, Transform leaveObj)
    {
        // Removes every child of parent except those whose name equals leaveObj's name; the match
        // is by name, so any child sharing that name is kept too.
        int count = parent.GetChildCount();
        // Walks from the last index down, because detaching a child shifts the indices of the
        // children after it.
        for (int i = count - 1; i >= 0; i--)
        {
            if (parent.GetChild(i).name != leaveObj.name)
            {
                Transform objTran = parent.GetChild(i);
                // The child is detached and deactivated first because Object.Destroy only takes
                // effect at the end of the frame; this way the child count and any layout reading
                // the hierarchy update at once.
                parent.GetChild(i).parent = null;
                objTran.gameObject.gameObject.SetActive(false);
                Object.Destroy(objTran.gameObject);

            }
        }
    }
    /// <summary>
    /// 清空Transform子物体
    /// </summary>
    public static void DestorChildren(Transform parent)
    {
        // Same reverse walk as above but with no child kept.
        int count = parent.GetChildCount();
        for (int i = count - 1; i >= 0; i--)
        {
            Transform objTran = parent.GetChild(i);
            parent.GetChild(i).parent = null;
            objTran.gameObject.gameObject.SetActive(false);
            Object.Destroy(objTran.gameObject);
        }
    }

    /// <summary>
    /// 获取精灵详细信息
    /// </summary>
    public static void GetPetInfoRequest(string id)
    {
        // The server request carries one field, petId, sent under the PET_SHOW_PET message id.
        Dictionary<string, object> mesdic = new Dictionary<string, object>();
        mesdic["petId"] = id;
        main.SendNetMessage(GameMessgeHandle.BuildingMessageRegister.PET_SHOW_PET, mesdic);
    }

    /// <summary>
    /// 设置精灵属性
    /// </summary>
    public static void SetPetAttr(Transform petItem, PetMoudleData petBase)
    {
        //隐藏等级
        UILabel tempLv = petItem.transform.FindChild("Out/lv").GetComponent<UILabel>();
        // Expects the pet cell prefab to contain the Out, Inside and Mid child paths used below;
        // this view hides level, class, quality and fight markers and shows only icon, frame and
        // stars.
        tempLv.gameObject.SetActive(false);

        //隐藏职业
        UISprite tempPro = petItem.transform.FindChild("Out/zhiye").GetComponent<UISprite>();
        tempPro.gameObject.SetActive(false);

        //隐藏属性
        UISprite tempQuality = petItem.transform.FindChild("Out/quality").GetComponent<UISprite>();
        tempQuality.gameObject.SetActive(false);

        // Pet cells come in two layouts, one with an Inside/border sprite and one with
        // Inside/Frame; whichever exists gets the white frame.
        if (petItem.transform.FindChild("Inside/border") == null)
        {
            UISprite frame = petItem.transform.FindChild("Inside/Frame").GetComponent<UISprite>();
            frame.spriteName = "WriteFram";
        }
        else
        {
            UISprite frame = petItem.transform.FindChild("Inside/border").GetComponent<UISprite>();
            frame.spriteName = "WriteFram";
        }

        //Config Pet Icon
        UISprite tempSprite = petItem.transform.FindChild("Mid/petIcon").GetComponent<UISprite>();
        string tempSpriteName;
        UIAtlas tempAtlast;
        // Looks up both atlas and sprite name for the pet ID; the atlas is set before the name so
        // the name resolves inside the right atlas.
        gameGlobal.g_IconData.GetData(IconType.Pet, petBase.ID, out tempAtlast, out tempSpriteName);
        tempSprite.atlas = tempAtlast;
        tempSprite.spriteName = tempSpriteName;

        //Config Pet fight
        petItem.transform.FindChild("Out/fight").gameObject.SetActive(false);

        //config Pet grade
        for (int i = 1; i <= 5; i++)
        {
            // Shows stars 1 to grade and hides the rest of the five. Example: grade 3 shows star1
            // to star3 and hides star4 and star5; a grade of 0 or less hides all.
            if (i <= petBase.grade)
            {
                petItem.transform.FindChild("Out/Star/star" + i).gameObject.SetActive(true);
            }
            else
            {
                petItem.transform.FindChild("Out/Star/star" + i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置物品属性
    /// </summary>
    public static void SetItemAttr(Transform ItemTran, ItemMoudleData itemData)
    {
        //设置头像
        UISprite tempSprite = ItemTran.FindChild("Sprite").GetComponent<UISprite>();
        string tempSpriteName;
        UIAtlas tempAtlast;
        // Icon comes from the item atlas for the item's ID, assigned the same way as for pets.
        gameGlobal.g_IconData.GetData(IconType.Item, itemData.ID, out tempAtlast, out tempSpriteName);
        tempSprite.atlas = tempAtlast;
        tempSprite.spriteName = tempSpriteName;

        //设置外框

       int quality = itemData.quality;
        UISprite tempFrame = ItemTran.FindChild("Frame").GetComponent<UISprite>();
        // Same mapping as SetFrame except that quality 0 also gets the white frame; values above 5
        // or below 0 leave the frame sprite unchanged.
        switch (quality)
        {
            case 0:
                tempFrame.spriteName = "WriteFram";
                break;
            case 1:
                tempFrame.spriteName = "WriteFram";
                break;
            case 2:
                tempFrame.spriteName = "GreemFrame";
                break;
            case 3:
                tempFrame.spriteName = "BlueFrame";
                break;
            case 4:
                tempFrame.spriteName = "PurpleFrame";
                break;
            case 5:
                tempFrame.spriteName = "OrangeFrame";
                break;
            default:
                break;
        }

    }

    public static List<PetBaseInfoDto> SortPetList(List<PetBaseInfoDto> petList)
    {

        return null;
    }


}
