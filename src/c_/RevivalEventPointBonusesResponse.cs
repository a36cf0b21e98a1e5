/*
 * Maps the point-bonus payload: the event and user state, two receivable counts read as plain
 * ints, and the converted bonus list. Every property has a private setter and is filled only in
 * AfterInitialize.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RevivalEventPointBonusesResponse : ServerResponse
{
	#region property
	public RevivalEvent RevivalEvent { get; private set; }
	public RevivalEventUser RevivalEventUser { get; private set; }
	public int ReceivablePointBonusCount { get; private set; }
	public int ReceivableRankingBonusCount { get; private set; }
	public List<RevivalEventPointBonus> Bonuses { get; private set; }
	#endregion

	#region initialize
	#region key
	class ValueKey
	{
		public static readonly string RevivalEvent = "revival_event";
		public static readonly string RevivalEventUser = "revival_event_user";
		public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
		public static readonly string ReceivableRankingBonusCount = "receivable_ranking_bonus_count";
		public static readonly string Bonuses = "bonuses";
	}
	#endregion

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.RevivalEvent = dictionary.ConvertToEntity<RevivalEvent>(ValueKey.RevivalEvent);
		this.RevivalEventUser = dictionary.ConvertToEntity<RevivalEventUser>(ValueKey.RevivalEventUser);
		// Point and ranking bonus counts come from separate keys; nothing here sums them or checks
		// them against Bonuses.
		this.ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
		this.ReceivableRankingBonusCount = dictionary.Value<int>(ValueKey.ReceivableRankingBonusCount);
		this.Bonuses = dictionary.ConvertToEntityList<RevivalEventPointBonus>(ValueKey.Bonuses);
	}
	#endregion
}
