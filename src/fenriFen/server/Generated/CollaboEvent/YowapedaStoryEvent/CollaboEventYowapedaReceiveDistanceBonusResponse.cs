/*
 * Parses the single distance-bonus response into the shared event, user, distance,
 * receivable-count and received-map fields, plus an UnlockedStory entity, all read in
 * AfterInitialize from the keys in ValueKey.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaReceiveDistanceBonusResponse : ServerResponse
{
	public CollaboEvent CollaboEvent { get; private set; }
	public CollaboEventUser CollaboEventUser { get; private set; }
	public int CyclingDistance { get; private set; }
	public int ReceivableBonusCount { get; private set; }
	/// <summary>
	/// No bonus list comes back in this response, only the ReceivedPointBonusMap.
	/// </summary>
	public ReceivedPointBonusMap ReceivedBonusMap { get; private set; }
	/// <summary>
	/// Unlike the other properties in these responses, this one has a public setter, so code
	/// outside the class can replace the story that AfterInitialize converted.
	/// </summary>
	public Story UnlockedStory {get;set;}

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.CyclingDistance = dictionary.Value<int>(ValueKey.CyclingDistance);
		this.ReceivableBonusCount = dictionary.Value<int>(ValueKey.ReceivableBonusCount);
		this.ReceivedBonusMap = dictionary.ConvertToEntity<ReceivedPointBonusMap>(ValueKey.ReceivedBonusMap);
		this.UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
	}

	private class ValueKey
	{
		public static readonly string CollaboEvent = "collabo_event";
		public static readonly string CollaboEventUser = "collabo_event_user";
		public static readonly string CyclingDistance = "cycling_distance";
		public static readonly string ReceivableBonusCount = "receivable_bonus_count";
		public static readonly string ReceivedBonusMap = "received_bonus_map";
		public static readonly string UnlockedStory = "unlocked_story";
	}
}
