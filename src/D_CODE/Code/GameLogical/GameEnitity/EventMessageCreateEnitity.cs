/*
 * Defines the message objects used by the GameEvent system for entity actions such as creation,
 * attacks, collider entry and exit, escape, selection and skills. Each EventMessageBase subclass's
 * constructor stamps the entity model and its own EnitityMessageAction code, so a sender only
 * fills the public fields. CreateMonsterData is a separate plain holder with defaults and no
 * message identity.
 */
using GameEvent;
using GameLogical;
using UnityEngine;
namespace GameLogical.GameEnitity
{
    public class CreateMonsterData{
	 public int moudleID = 0;
	 public int rewardID = 0;
	 public Vector3 pos = new Vector3(0,0,0);
	 /// <summary>
	 /// lastHp defaults to -1 rather than 0, so an untouched instance differs from one set to zero
	 /// health.
	 /// </summary>
	 public int lastHp = -1;
	}
	public class EventMessageCreateEnitity : EventMessageBase
	{
	   public EventMessageCreateEnitity()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  // The enum is cast to int to store it in the base action field; every message class here
		  // repeats this pair with its own action.
		  eventMessageAction = (int)EnitityMessageAction.createEnitity;
		}
		public EnitityType type;
		public int moudleID;
	}

	
	public class EventMessageFight : EventMessageBase
	{
	   public EventMessageFight()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.monsterAttack;
		}
		public int scrCreatureId;
		public int destCreatureId;
		public string audioName;
		public string beEffectName;
	}

	/// <summary>
	/// Enter and exit messages share the same three fields; only the action code separates them.
	/// </summary>
	public class EventMessageEnterCollider : EventMessageBase
	{
	   public EventMessageEnterCollider()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.enterCollider;
		}
		public GameObject scrObject;
		public GameObject destObject;
		public AreaType type;
	}

	public class EventMessageExitCollider : EventMessageBase
	{
	   public EventMessageExitCollider()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.exitCollider;
		}
		public GameObject scrObject;
		public GameObject destObject;
		public AreaType type;
	}

	public class EventMessageMonsterEscape : EventMessageBase
	{
	   public EventMessageMonsterEscape()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.monsterEscape;
		}
		public int id;
	}

	public class EventMessageEnititySelect : EventMessageBase
	{
	   public EventMessageEnititySelect()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.enititySelect;
		}
		//id所有创建的生物id
		public Vector3 pos;
		/// <summary>
		/// Typed as object, so an int id is boxed and readers must cast back to the type the sender
		/// used.
		/// </summary>
		public object id;
		public int scrId;
	}

	/// <summary>
	/// 技能选择。
	/// </summary>
	public class EventMessageSelectSkill : EventMessageBase
	{
	   public EventMessageSelectSkill()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.selectSkill;
		}
		public int index;
	}

	/// <summary>
	/// Carries no data; the action code alone is the message.
	/// </summary>
	public class EventMessageCancelSelectSkill : EventMessageBase
	{
	   public EventMessageCancelSelectSkill()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.cancelSelectSkill;
		}
	}

	public class EventMessageEnitityStartAngrySkill:  EventMessageBase
	{
	   public EventMessageEnitityStartAngrySkill()
		{
		  eventMessageModel = EventMessageModel.eEventMessageModel_Enitity;
		  eventMessageAction = (int)EnitityMessageAction.EnitityStartAngrySkill;
		}
		//id所有创建的生物id
		public Vector3 pos;
		public object id;
		public int scrId;
		/// <summary>
		/// Same layout as the select message, plus the skill id.
		/// </summary>
		public int skillId;
	}

}
