/*
 * Read-only summary of a card event for a quest. Initialize fills it once from string keys and
 * casts the rare type id to CardEventRareType.
 */
using System.Collections.Generic;
using GameKit;

public class QuestCardEventSummary : IEntity
{
	#region IEntity
	public void Initialize(System.Collections.IDictionary dictionary)
	{
		Id = dictionary.Value<int>(ValueKey.Id);
		QuestId = dictionary.Value<int>(ValueKey.QuestId);
		CardId = dictionary.Value<int>(ValueKey.CardId);
		Name = dictionary.Value<string>(ValueKey.Name);
		// The enum has no zero member, so an id of 0 becomes an unnamed value rather than Normal.
		RareType = (CardEventRareType)dictionary.Value<int>(ValueKey.RareTypeId);
		// Read as a float here, while QuestEvent reads its own happen_ratio key as an int.
		HappenRatio = dictionary.Value<float>(ValueKey.HappenRatio);
		EventsCount = dictionary.Value<int>(ValueKey.EventsCount);
	}
	#endregion

	#region Value Key
	private class ValueKey
	{
		public static readonly string Id = "id";
		public static readonly string QuestId = "quest_id";
		public static readonly string CardId = "card_id";
		public static readonly string Name = "name";
		public static readonly string RareTypeId = "rare_type_id";
		public static readonly string HappenRatio = "happen_ratio";
		public static readonly string EventsCount = "events_count";
	}
	#endregion

	#region Enum
	public enum CardEventRareType
	{
		//1:ノーマル, 2:レアの2つです。
		Normal = 1,
		Rare = 2,
	}
	#endregion

	public int Id
	{
		get;
		private set;
	}
	public int QuestId
	{
		get;
		private set;
	}
	public int CardId
	{
		get;
		private set;
	}
	public string Name
	{
		get;
		private set;
	}
	public CardEventRareType RareType
	{
		get;
		private set;
	}
	public float HappenRatio
	{
		get;
		private set;
	}
	public int EventsCount
	{
		get;
		private set;
	}
}
