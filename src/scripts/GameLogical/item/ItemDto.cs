/*
 * Builds an item record from a server dictionary. Box contents and socket entries become
 * ItemBaseDto and MosaicItemDto lists, and parseData fills the remaining fields. Type, detail
 * type, quality and name are then taken from the item config table by itemconfigId.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using GameMessgeHandle;
using GameLogical;
namespace GameLogical
{
	// item message mail 
	public class ItemDto : AppUtility.BassStruct
	{
		public string  id;
		public int itemconfigId;
		public int imageId;
		public int type;
		public int detailType;
		public int quality;
		public System.Collections.Generic.List<MosaicItemDto> mosaicItemList=new System.Collections.Generic.List<MosaicItemDto>();
		
		public int isUse;
		public int useLv=1;
		public string itemName;
		public int count;
		
		public int isBox;
		public List<ItemBaseDto> boxItems;
		
		public int hole;

		public int isBind=1;
		
		/// <summary>
		/// sololy for client process
		/// </summary>
		public int isEquipment;
		public int profession;
		
		/// <summary>
		/// For parsing Dictionary to class
		/// </summary>
		/// <param name="dic">Dic.</param>
		public ItemDto(Dictionary<string,object> dic)
		{
			if(dic!=null)
			{ 
				// boxItems is created only when a dictionary is given, so the parameterless and
				// null paths leave it null. mosaicItemList is at least an empty list from its
				// initializer.
				boxItems = new List<ItemBaseDto>();
				List<object> boxItemsList = dic.ContainsKey("boxItems") ? dic["boxItems"] as List<object> : null;
				if(boxItemsList != null)
				{
					for( int i = 0;i < boxItemsList.Count;i++ )
					{
						ItemBaseDto temp = new ItemBaseDto(boxItemsList[i] as Dictionary<string, object>);
						boxItems.Add(temp);
					}
				}

				if(dic.ContainsKey("mosaicItemList"))
				{
					List< object > list = dic["mosaicItemList"]as System.Collections.Generic.List<object>;
					if(list!=null)
					{
						for (int i=0;i<list.Count;i++)
						{
							MosaicItemDto mosaic=new MosaicItemDto(list[i] as Dictionary<string,object>);
							mosaicItemList.Add(mosaic);
						}
					}
				}
				parseData(dic);
				// Runs after parseData because it reads itemconfigId. The four values below
				// replace whatever the dictionary supplied.
				ItemMoudleData data = AppUtility.Singleton<common.fileMgr>.GetInstance().GetData(itemconfigId, common.CsvType.CSV_TYPE_ITEM) as ItemMoudleData;
				type                = data.type;
				detailType          = data.detalType;
				quality             = data.quality;
				itemName            = data.name;
			}
		}
		public ItemDto(){}
	}
}
