/*
 * Builds task and reward objects from the dictionaries of decoded server messages. TaskDto and
 * TaskConfigDto read any nested "dropDto" dictionary into a DropDto, then pass the whole
 * dictionary to the inherited parseData. RewardInfoDto applies the reward while it is being built:
 * it adds new pets to GameDataCenter, appends new items to the player's pack, and swaps in changed
 * items that have the same id.
 */
using System;
using System.Collections.Generic;
using GameLogical.GameLevel;
using GameLogical;
using AppUtility;

namespace GameLogical.GameEnitity
{
	/// <summary>
	/// 任务实体
	/// </summary>
	public class TaskDto : BassStruct
	{
		public string id;
		public int taskConfigId;    //任务配置id
		public string taskName;
		public int curValue;
		public int requestValue;
		public int defeatNpc;
		public int type;		//任务状态1可接，2可提交
		public int taskType;		//1、杀怪物，2、打死NPC，3、正常完成，4、闯关
		public int isSuccess;
		public string mapName;
		public string pointName;
		public int isFightPoint = 0;

		public string submitTaskMap;	//接任务npc所在地图
		public string submitTaskPoint;	//接任务npcID

		public DropDto dropDto;

		public TaskDto ( Dictionary<string,object> dic )
		{
			if (dic != null)
			{
				if (dic.ContainsKey("isFightPoint"))
				{
					// This is an unboxing cast, so the stored value must be a boxed int; a long or
					// double in the dictionary throws InvalidCastException.
					isFightPoint = (int)dic["isFightPoint"];
				}
				// Drop data is read only when isFightPoint is 0, so for fight-point tasks dropDto
				// stays null and CurSelectTask shows no item rewards for them.
				if (isFightPoint == 0 && dic.ContainsKey("dropDto"))
				{
					dropDto = new DropDto((Dictionary<string, object>)dic["dropDto"]);
				}
				parseData(dic);
			}
		}
	}

	public class TaskConfigDto :BassStruct
	{
		public int id;
		public string taskName;
		public int taskType;
		public DropDto dropDto;

		public TaskConfigDto( Dictionary<string,object> dic )
		{
			if (dic!=null)
			{
				if(dic.ContainsKey("dropDto"))
				{
					Dictionary< string , object > s = (Dictionary< string , object >)dic ["dropDto"];
					dropDto=new DropDto(s);
				}
				parseData (dic);
			}
		}
	}
	/// <summary>
	/// 奖励信息实体
	/// </summary>
	public class RewardInfoDto : BassStruct
	{
		//奖励的宠物
		public List<PetBaseInfoDto> dropPetList;
		//奖励的物品
		public List<ItemDto> addItems;
		//修改的物品
		public List<ItemDto> updateItems;
		//修改的奖励钻石，
		public int rewardGold;
		//修改的奖励金币
		public int money;
		//修改的玩家经验
		public int rewardPlayeExp { set { GameDataCenter.GetInstance().playerData.exp = GameDataCenter.GetInstance().playerData.exp + value; } }

		/// <summary>
		/// The constructor changes shared player state, so building two RewardInfoDto objects from
		/// the same message grants the pets and items twice; dic must be non-null, because
		/// ContainsKey is called on it first.
		/// </summary>
		public RewardInfoDto(Dictionary<string,object> dic)
		{
			if(dic.ContainsKey("dropPetList")&&dic["dropPetList"]!=null)
			{
				List<object> petList=dic["dropPetList"] as List<object>;
				
				foreach(object p in petList)
				{
					Dictionary<string,object> petDic=(Dictionary<string,object>)p;
					PetBaseInfoDto bp = new PetBaseInfoDto(petDic);
					if(bp!=null)
					{
						//获取宠物成功
						GameDataCenter.GetInstance().AddPetBass(bp);
					}
				}
			}
			
			if(dic.ContainsKey("addItems")&&dic["addItems"]!=null)
			{
				List<object> itemList=dic["addItems"] as List<object>;
				foreach(object i in itemList)
				{
					Dictionary<string,object> itemDic=(Dictionary<string,object>)i;
					ItemDto itemDto=new ItemDto(itemDic);
					if(itemDto!=null)
					{
						GameDataCenter.GetInstance().playerPackDto.itemDtoList.Add(itemDto);
					}
				}
			}
			// Each updated item replaces the first pack entry with an equal id, for example pack
			// [id 5, id 7] updated with id 7 replaces the second entry; an update whose id is not
			// in the pack is dropped.
			if(dic.ContainsKey("updateItems")&&dic["updateItems"]!=null)
			{
				List<object> upItemList=dic["updateItems"] as List<object>;
				foreach(object u in upItemList)
				{
					Dictionary<string,object> upItemDic=(Dictionary<string,object>)u;
					ItemDto up=new ItemDto(upItemDic);
					for(int i=0;i<GameDataCenter.GetInstance().playerPackDto.itemDtoList.Count;i++)
					{
						if(up.id.Equals(GameDataCenter.GetInstance().playerPackDto.itemDtoList[i].id))
						{
							GameDataCenter.GetInstance().playerPackDto.itemDtoList[i]=up;
							break;
						}
					}
				}
			}
			if(dic!=null)
			{
				parseData(dic);
			}
		}
	}
	
}
