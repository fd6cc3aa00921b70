/*
 * Handles server replies for the inventory (the "pack"). Each static handler receives an error
 * code and a decoded payload of nested string-keyed dictionaries and lists, and acts only when the
 * code is "0". It rebuilds ItemDto objects from the payload and either stores them in the
 * GameDataCenter singleton's pack data or passes them to the global package UI. ShowPackage
 * replaces the whole pack, opens the package panel unless PackageMessageRegister.isLoding is set,
 * and runs the new-player guide steps once. ItemSort, ReceiveBoxItem and SellBoxItem reuse
 * ShowPackage, UseItem or SellItem and then notify their own panel, so they expect the same
 * payload shapes.
 */
using System.Collections.Generic;
using UnityEngine;
using NetWork.NetFrame;
using MGResouce;
using GameLogical;

namespace GameMessgeHandle
{
    /// <summary>
    /// 背包协议处理类
    /// </summary>
    public class PackageMessageHandle
    {  
        /// <summary>
        /// 显示背包
        /// </summary>
        /// <param name="data"></param>
        public static void ShowPackage(string errorCode, object data)
        {
            // Any other error code makes the handler return without touching data or UI; every
            // handler below uses the same gate.
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                Dictionary<string, object> packDic = (Dictionary<string, object>)dataDic["playerPackDto"];
                // The pack object is rebuilt from the dictionary, and its itemDtoList is then
                // overwritten with the list built just below.
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto = new PlayerPackDto(packDic);
                // An empty list gives an empty pack. Each element must be a string-keyed
                // dictionary, or the cast in the loop throws InvalidCastException.
                List<object> itemList = packDic["itemDtoList"] as List<object>;
                List<ItemDto> itemDtoList = new List<ItemDto>();
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemDto itemDto = new ItemDto((Dictionary<string, object>)itemList[i]);
                    itemDtoList.Add(itemDto);
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList = itemDtoList;
                Debug.Log(AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.packCount);
                // The panel is loaded only when isLoding is false and no panel exists yet. The
                // flag is cleared right after in either case, so setting it suppresses the panel
                // for one reply only.
                if (PackageMessageRegister.isLoding == false)
                {
                    if (gameGlobal.g_PackageUI == null)
                    {
                        LoadUIData loadUIData = new LoadUIData();
                        loadUIData.name = "PackageUIPanel";
                        loadUIData.packName = "Package";
                        loadUIData.LoadUICallBack = gameGlobal.ShowPackageUI;
                        loadUIData.scriptName = "PackageUI";
                        BundleMgr.Instance.LoadUI(loadUIData);
                    } 
                }
                PackageMessageRegister.isLoding = false;
                // The guide block runs once: afterwards m_CheckPackage is true. While isGuide is
                // true the flag is set without running the steps. The order is init (only if not
                // yet initialised), then set, then check.
                if (NewPlayerGuide.m_CheckPackage == false && NewPlayerGuide.isGuide == false)
                {
                    if (AppUtility.Singleton<GameDataCenter>.GetInstance().isGuideInist == false)
                    {
                        GameLogical.Guide.GuideInistMessage inistMessage = new GameLogical.Guide.GuideInistMessage();
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(inistMessage);
                    }
                    GameLogical.Guide.GuideSetMessage setMessage = new GameLogical.Guide.GuideSetMessage();
                    AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(setMessage);
                    // If the main UI does not exist yet, the check message and SetInfo are
                    // skipped, but m_CheckPackage still becomes true, so they are not retried from
                    // here.
                    if(gameGlobal.g_mainUI != null)
                    {
                        GameLogical.Guide.GuideCheckMessage checkMessage = new GameLogical.Guide.GuideCheckMessage();
                        AppUtility.Singleton<NewPlayerGuide>.GetInstance().OnMessage(checkMessage);
                        gameGlobal.g_mainUI.SetInfo();
                    }
                    NewPlayerGuide.m_CheckPackage = true;
                }
                if (NewPlayerGuide.isGuide == true)
                {
                    NewPlayerGuide.m_CheckPackage = true;
                }
            }
        }

        /// <summary>
        /// 打开加载背包的显示
        /// </summary>
        /// <param name="data"></param>
        public static void ShowPackageLoding(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                Dictionary<string, object> packDic = (Dictionary<string, object>)dataDic["playerPackDto"];
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto = new PlayerPackDto(packDic);
                List<object> itemList = packDic["itemDtoList"] as List<object>;
                List<ItemDto> itemDtoList = new List<ItemDto>();
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemDto itemDto = new ItemDto((Dictionary<string, object>)itemList[i]);
                    itemDtoList.Add(itemDto);
                }
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList = itemDtoList;
                // Unlike ShowPackage, this handler never loads the panel; it pushes the new pack
                // into the existing one, so g_PackageUI must already be non-null.
                gameGlobal.g_PackageUI.playerPackDto = AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto;
                Debug.Log(AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.packCount);
            }
        }

        /// <summary>
        /// 出售物品
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void SellItem(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // deleteItems stays null when the key is absent, and it is passed on as the raw
                // string without being parsed here.
                string deleteItems = null;
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                if (dataDic.ContainsKey("deleteItems"))
                {
                    deleteItems = (string)dataDic["deleteItems"];
                }
                ItemDto itemData = null;
                // Here updateItems is a single dictionary, whereas UseItem reads it as a list.
                // Either argument to OnSellItemMessage may be null.
                if (dataDic.ContainsKey("updateItems"))
                {
                    Dictionary<string, object> itemDic = (Dictionary<string, object>)dataDic["updateItems"];
                    itemData = new ItemDto(itemDic);
                }
                gameGlobal.g_PackageUI.OnSellItemMessage(deleteItems, itemData);
            }
        }

        /// <summary>
        /// 物品整理
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void ItemSort(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // The whole pack is rebuilt through ShowPackage first. That call may also open the
                // panel or run guide steps, and isLoding applies to it. Only then is the panel
                // told to rearrange.
                ShowPackage(errorCode, data);
                gameGlobal.g_PackageUI.OnArrangePackageMessage();
            }
        }

        /// <summary>
        /// 使用物品
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void UseItem(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                string deleteItems = null;
                if (dataDic.ContainsKey("deleteItems"))
                {
                    deleteItems = (string)dataDic["deleteItems"];
                }
                // Unlike deleteItems, updateItems and addItems are read without ContainsKey. Both
                // keys must be present, or the indexer throws KeyNotFoundException.
                List<object> itemList = dataDic["updateItems"] as List<object>;
                List<ItemDto> updateItemDtoList = new List<ItemDto>();
                for (int i = 0; i < itemList.Count; i++)
                {
                    ItemDto itemDto = new ItemDto((Dictionary<string, object>)itemList[i]);
                    updateItemDtoList.Add(itemDto);
                }
                List<object> addItemList = dataDic["addItems"] as List<object>;
                List<ItemDto> addItemDtoList = new List<ItemDto>();
                for (int i = 0; i < addItemList.Count; i++)
                {
                    ItemDto itemDto = new ItemDto((Dictionary<string, object>)addItemList[i]);
                    addItemDtoList.Add(itemDto);
                }
                // The stored pack in GameDataCenter is not changed here; the panel receives the
                // deleted ids string and both rebuilt lists.
                gameGlobal.g_PackageUI.OnUseItemMessage(deleteItems, updateItemDtoList, addItemDtoList);
            }
        }

        /// <summary>
        /// 领取道具盒装备
        /// </summary>
        public static void ReceiveBoxItem(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // This reuses UseItem, so the reply must carry the same keys, including
                // updateItems and addItems as lists. The treasure-chest panel is notified
                // afterwards.
                UseItem(errorCode, data);
                gameGlobal.g_PackageUI.packagePopUPUI.treasureChestsPanel.OnNetWorkMessageBack();
            }
        }


        /// <summary>
        /// 出售道具盒装备
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void SellBoxItem(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                // This reuses SellItem, so updateItems must be a single dictionary here. The
                // treasure-chest panel is notified once the sell is applied.
                SellItem(errorCode, data);
                gameGlobal.g_PackageUI.packagePopUPUI.treasureChestsPanel.OnNetWorkMessageBack();
            }
        }

        /// <summary>
        /// 背包扩容
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void ExpandPack(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                // The added capacity comes from the panel's ExpandeNum, not from the reply. For
                // example, packCount 40 with ExpandeNum 10 becomes 50. The grid then redraws and
                // tip 1022 is shown.
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.packCount += gameGlobal.g_PackageUI.ExpandeNum;
                gameGlobal.g_PackageUI.UpdatePackageGrid();
                gameGlobal.g_tipOneButtom.ShowById(1022);
            }
        }

        /// <summary>
        /// 领取背包道具盒
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void BoxIntoPack(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                // addItems is a single dictionary here, not a list as in UseItem. The item is
                // appended to the stored pack list without any UI refresh.
                ItemDto itemDto = new ItemDto((Dictionary<string, object>)dataDic["addItems"]);
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerPackDto.itemDtoList.Add(itemDto);
            }
        }

        /// <summary>
        /// 出售不来
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void SellNoPackBox(string errorCode, object data)
        {
            if (errorCode == "0")
            {
                Dictionary<string, object> dataDic = (Dictionary<string, object>)data;
                // The unboxing cast needs the boxed value to be exactly int; a long or double
                // would throw InvalidCastException. The amount is added to playerData.money.
                int sellGold = (int)dataDic["sellGold"];
                AppUtility.Singleton<GameDataCenter>.GetInstance().playerData.money += sellGold;
            }
        }

        /// <summary>
        /// 装备装备(人物添加装备)
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void PlayerAddEquipment(string errorCode, object data)
        {
        }

        /// <summary>
        /// 卸下装备(人物卸下装备)
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="data"></param>
        public static void PlayerOffEquipment(string errorCode, object data)
        {
        }
    }
}
