/*
 * Reads a league rivals reply into typed properties and then builds the list of asset codes to
 * fetch later. It gathers icon codes from the player's unit and from every rival unit, plus some
 * rival leader mini character codes. The result is assigned to LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class DrefesLeagueRivalsResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string DrefesLeague = "drefes_league";
		public static readonly string DrefesLeagueUser = "drefes_league_user";
		public static readonly string RivalDrefesLeagueUsers = "rival_drefes_league_users";
		public static readonly string Unit = "unit";
		public static readonly string HasNextLeague = "has_next_league";
		public static readonly string RemainingFreeBattleCount = "remaining_free_battle_count";
		public static readonly string IsTwicePoint = "is_twice_point";
	}
	public DrefesLeague DrefesLeague { get; private set; }
	public DrefesLeagueUser DrefesLeagueUser { get; private set; }
	public List<DrefesLeagueUser> RivalDrefesLeagueUsers { get; private set; }
	public Unit Unit { get; private set; }
	public bool HasNextLeague { get; private set; }
	public int RemainingFreeBattleCount { get; private set; }
	public bool IsTwicePoint { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		DrefesLeague = dictionary.ConvertToEntity<DrefesLeague>(ValueKey.DrefesLeague);
		DrefesLeagueUser = dictionary.ConvertToEntity<DrefesLeagueUser>(ValueKey.DrefesLeagueUser);
		RivalDrefesLeagueUsers = dictionary.ConvertToEntityList<DrefesLeagueUser>(ValueKey.RivalDrefesLeagueUsers);
		Unit = dictionary.ConvertToEntity<Unit>(ValueKey.Unit);
		HasNextLeague = dictionary.Value<bool>(ValueKey.HasNextLeague);
		RemainingFreeBattleCount = dictionary.Value<int>(ValueKey.RemainingFreeBattleCount);
		IsTwicePoint = dictionary.Value<bool>(ValueKey.IsTwicePoint);

		// When the player's unit or its cards are absent, the rival loop is skipped entirely and
		// LazyAssetCodes becomes an empty list instead of being left unset.
		if (Unit == null || Unit.UserCards == null)
		{
			LazyAssetCodes = new List<string>();
			return;
		}

		var assetCodeList = new List<string>();

		foreach (var card in Unit.UserCards)
		{
			if (card == null) continue;

			// The player's own icon codes are added without a duplicate check. Rival codes below
			// are added only when they are not already in the list.
			assetCodeList.Add(card.IconAssetCode);
		}

		foreach (var drefesLeagueUser in RivalDrefesLeagueUsers)
		{
			foreach (var card in drefesLeagueUser.Unit.UserCards)
			{
				if (card == null)
					continue;

				if (!assetCodeList.Contains(card.IconAssetCode)) assetCodeList.Add(card.IconAssetCode);
			}
			// LeaderCardが既存リストになければカード別の3Dモデルアセットリストに追加する
			if (
				drefesLeagueUser.Unit.LeaderUserCard != null &&
				!assetCodeList.Contains(drefesLeagueUser.Unit.LeaderUserCard.MiniCharacterAssetCode) &&
				Unit.LeaderUserCard != null &&
				Unit.LeaderUserCard.MiniCharacterAssetCode != drefesLeagueUser.Unit.LeaderUserCard.MiniCharacterAssetCode
			)
			{
				// A rival leader code is added only when both leaders exist, the code is new to
				// the list, and it differs from the player's own leader code. For example, a rival
				// whose leader has the same code as the player's leader adds nothing.
				assetCodeList.Add(drefesLeagueUser.Unit.LeaderUserCard.MiniCharacterAssetCode);
			}
		}

		LazyAssetCodes = assetCodeList;
	}
}
