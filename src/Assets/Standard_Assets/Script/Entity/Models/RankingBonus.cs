/*
 * One ranking bonus tier. Initialize reads a bonus id, a start rank, an end rank and a list of
 * Content entities from "bonuses".
 */
using System.Collections.Generic;
using GameKit;

public class RankingBonus : IEntity
{
	#region ValueKey

	class ValueKey
	{
		public static readonly string BonusId = "bonus_id";
		public static readonly string StartRank = "start_rank";
		public static readonly string EndRank = "end_rank";
		public static readonly string Bonuses = "bonuses";
	}

	#endregion

	#region Public Calss methods

	public void Initialize(System.Collections.IDictionary dictionary)
	{
		BonusId = dictionary.Value<int>(ValueKey.BonusId);
		StartRank = dictionary.Value<int>(ValueKey.StartRank);
		EndRank = dictionary.Value<int>(ValueKey.EndRank);
		Bonuses = dictionary.ConvertToEntityList<Content>(ValueKey.Bonuses);
	}
	#endregion

	#region properties
	/// <summary>
	/// All properties have public setters, so their values can change after Initialize.
	/// </summary>
	public int BonusId { get; set; }
	public int StartRank { get; set; }
	public int EndRank { get; set; }
	public List<Content> Bonuses { get; set; }

	#endregion
}
