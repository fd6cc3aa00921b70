/*
 * Works out which kinds of reward an achievement grants and fills a reward widget with them.
 * GetData must run first. It stores the widget root and the achievement record, loads the item and
 * pet icon prefabs, and sorts the reward into at most two slot codes, RewardType1 and RewardType2.
 * ShowReward then reads those codes and turns on and fills the matching child nodes of the widget.
 * For goods it calls AddItemIcon or AddPetIcon, which build an icon under the Pet node from the
 * first dropped good.
 */
using GameLogical;
using common;
using GameLogical.GameEnitity;
using UnityEngine;

public class AchievementReward
{
    private GameObject m_go;
    /// <summary>
    /// Slot codes set in GetData are 0 for empty, 1 gold, 2 money, 3 item, 4 pet and 5 title. Slot
    /// 1 holds the first kind found and slot 2 a later one.
    /// </summary>
    public int RewardType1 = 0;
    public int RewardType2 = 0;
    private PlayerAchieveDto m_data;
    private GameObject m_itemPrefab;
    private GameObject m_petPrefab;

    /// <summary>
    /// Checks gold, money, goods and title in that order. Each kind found fills RewardType1 if it
    /// is still 0, otherwise it writes RewardType2, so a later kind replaces an earlier one in slot
    /// 2. For example, gold, money and a pet give RewardType1 = 1 and RewardType2 = 4.
    /// </summary>
    public  void GetData(GameObject go, PlayerAchieveDto Achievedata)
    {
        m_itemPrefab = CommonFunction.InistItems(0);
        m_petPrefab = CommonFunction.InistItems(1);
        m_data = Achievedata;
        m_go = go;
        // Reset so that a second call for another achievement does not keep codes from the
        // previous one.
        RewardType1 = 0;
        RewardType2 = 0;
        if (Achievedata.dropDto.gold > 0)
        {
            RewardType1 = 1;
        }

        if (Achievedata.dropDto.money > 0)
        {
            if(RewardType1 == 0)
            {
                RewardType1 = 2;
            }
            else
            {
                RewardType2 = 2;
            }
        }

        if(Achievedata.dropDto.dropGoodsList.Count >0)
        {
            PetMoudleData petdata = null;
            // Only the first dropped good decides item versus pet. The pet table is checked first,
            // so an id found there counts as a pet even if the item table also has it.
            if(AppUtility.Singleton<fileMgr>.GetInstance().ContainsKey(Achievedata.dropDto.dropGoodsList[0].id,CsvType.CSV_TYPE_PET))
            {
                petdata = AppUtility.Singleton<fileMgr>.GetInstance().GetData(Achievedata.dropDto.dropGoodsList[0].id, CsvType.CSV_TYPE_PET) as PetMoudleData;
            }
           
            if(petdata== null)
            {
                ItemMoudleData itemData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(Achievedata.dropDto.dropGoodsList[0].id, CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
                if(itemData == null)
                {
                    // An id found in neither table is logged and leaves both slots unchanged.
                    AppUtility.Singleton<debug>.GetInstance().Error("the reward is error!!!");
                }
                else
                {
                    if (RewardType1 == 0)
                    {
                        RewardType1 = 3;
                    }
                    else
                    {
                        RewardType2 = 3;
                    }
                }
            }
            else
            {
                if (RewardType1 == 0)
                {
                    RewardType1 = 4;
                }
                else
                {
                    RewardType2 = 4;
                }
            }

        }

        AchieveMoudleData achieveData = AppUtility.Singleton<fileMgr>.GetInstance().GetData(Achievedata.configId, CsvType.CSV_TYPE_ACHIEVE) as AchieveMoudleData;
        // A title id above zero adds code 5 as a further reward kind.
        if(achieveData.tittleId > 0)
        {
            if (RewardType1 == 0)
            {
                RewardType1 = 5;
            }
            else
            {
                RewardType2 = 5;
            }
        }

    }

    /// <summary>
    /// Needs the fields set by GetData. Each slot is compared with four AchieveRewardMoudel
    /// members, and a code matching none of them, such as 0, turns nothing on.
    /// </summary>
    public void ShowReward()
    {
        if(RewardType1 >0)
        {   
            if(RewardType1 == (int)AchieveRewardMoudel.GLOD)
            {
                m_go.transform.FindChild("Glod").gameObject.SetActive(true);
                m_go.transform.FindChild("Glod/GlodNum").GetComponent<UILabel>().text = m_data.dropDto.gold.ToString();
            }else if(RewardType1 == (int)AchieveRewardMoudel.MONEY)
            {
                m_go.transform.FindChild("Money").gameObject.SetActive(true);
                m_go.transform.FindChild("Money/MoneyNum").GetComponent<UILabel>().text = m_data.dropDto.money.ToString();
            }
            else if(RewardType1 == (int)AchieveRewardMoudel.ITEM)
            {
                AddItemIcon();
                // Items and pets share the Pet node, which holds the built icon and the name
                // label.
                m_go.transform.FindChild("Pet").gameObject.SetActive(true);
                // The label shows the first good's name and the number of entries in the list, not
                // a summed quantity. For example, three goods with the first named Sword give
                // Sword*3.
                m_go.transform.FindChild("Pet/name").GetComponent<UILabel>().text = m_data.dropDto.dropGoodsList[0].name+"*"+m_data.dropDto.dropGoodsList.Count.ToString();
            }
            else if (RewardType1 == (int)AchieveRewardMoudel.PET)
            {
                AddPetIcon();
                m_go.transform.FindChild("Pet").gameObject.SetActive(true);
                m_go.transform.FindChild("Pet/name").GetComponent<UILabel>().text = m_data.dropDto.dropGoodsList[0].name + "*" + m_data.dropDto.dropGoodsList.Count.ToString();
            }
        
        }

        if(RewardType2 > 0)
        {   
            if(RewardType2 ==(int)AchieveRewardMoudel.GLOD)
            {
                m_go.transform.FindChild("Glod").gameObject.SetActive(true);
                m_go.transform.FindChild("Glod/GlodNum").GetComponent<UILabel>().text = m_data.dropDto.gold.ToString();
            }else if(RewardType2 == (int)AchieveRewardMoudel.MONEY)
            {
                m_go.transform.FindChild("Money").gameObject.SetActive(true);
                m_go.transform.FindChild("Money/MoneyNum").GetComponent<UILabel>().text = m_data.dropDto.money.ToString();
            }else if(RewardType2 == (int)AchieveRewardMoudel.ITEM)
            {
                AddItemIcon();
                m_go.transform.FindChild("Pet").gameObject.SetActive(true);
                m_go.transform.FindChild("Pet/name").GetComponent<UILabel>().text = m_data.dropDto.dropGoodsList[0].name + "*" + m_data.dropDto.dropGoodsList.Count.ToString();
            }else if (RewardType2 == (int)AchieveRewardMoudel.PET)
            {
                AddPetIcon();
                m_go.transform.FindChild("Pet").gameObject.SetActive(true);
                m_go.transform.FindChild("Pet/name").GetComponent<UILabel>().text = m_data.dropDto.dropGoodsList[0].name + "*" + m_data.dropDto.dropGoodsList.Count.ToString();
            }
        }

    }

    private void AddItemIcon()
    {
            
        ItemMoudleData image = AppUtility.Singleton<fileMgr>.GetInstance().GetData(m_data.dropDto.dropGoodsList[0].id,
            CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
        // The prefab copy is parented under the Pet node, scaled to 80 percent and placed at a
        // fixed local offset.
        GameObject go = NGUITools.AddChild(m_go.transform.FindChild("Pet").gameObject,m_itemPrefab);
        go.transform.localScale = new Vector3(0.8f,0.8f,1f);
        go.transform.localPosition = new Vector3(215f,10f,0f);
        // Removing the copy's own UIPanel lets its widgets be drawn by the panel above them in the
        // hierarchy, so the depths set below order them within that panel.
        Object.Destroy(go.GetComponent<UIPanel>());
        CommonFunction.SetItemAttr(go.transform,image);
        // The frame at depth 7 draws over the icon sprite at depth 6.
        go.transform.FindChild("Frame").GetComponent<UISprite>().depth = 7;
        go.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 6;


    }

    /// <summary>
    /// Uses the same scale and position as AddItemIcon but builds from the pet prefab. The pet copy
    /// keeps its UIPanel, and its frame and icon sit under the Inside and Mid nodes.
    /// </summary>
    private void AddPetIcon()
    {
             PetMoudleData data =
            AppUtility.Singleton<fileMgr>.GetInstance().GetData(
                m_data.dropDto.dropGoodsList[0].id, CsvType.CSV_TYPE_PET) as PetMoudleData;
        GameObject go = NGUITools.AddChild(m_go.transform.FindChild("Pet").gameObject, m_petPrefab);
        go.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        go.transform.localPosition = new Vector3(215f, 10f, 0f);
        CommonFunction.SetPetAttr(go.transform, data);
        go.transform.FindChild("Inside/Frame").GetComponent<UISprite>().depth = 7;
        go.transform.FindChild("Mid/petIcon").GetComponent<UISprite>().depth = 6;
    }


}
