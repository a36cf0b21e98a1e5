/*
 * Reads the election top reply: election and user state, candidate characters, BGM entries, the
 * next day's ticket count, and flags set by the server for first access and for the vote and
 * result buttons. After reading these, AfterInitialize gathers the BGM asset codes into
 * LazyAssetCodes.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class ElectionResponse : ServerResponse
{
	private class ValueKey
	{
		public static readonly string Election = "election";
		public static readonly string ElectionUser = "election_user";
		public static readonly string Characters = "characters";
		public static readonly string Bgms = "bgms";
		public static readonly string FirstAccess = "first_access";
		public static readonly string NextDayTicketCount = "next_day_ticket_count";
		public static readonly string VoteButtonAvailable = "vote_button_available";
		public static readonly string ResultButtonAvailable = "result_button_available";
	}

	public Election Election { get; private set; }
	public ElectionUser ElectionUser { get; private set; }
	/// <summary>
	/// 候補者リスト
	/// </summary>
	public List<Character> Characters { get; set; }
	public List<Bgm> Bgms { get; set; }
	public bool FirstAccess { get; set; }
	/// <summary>
	/// 次の日に増える総選挙チケットの数
	/// </summary>
	public int NextDayTicketCount { get; set; }
	/// <summary>
	/// 総選挙投票ボタン表示フラグ
	/// サーバーで表示条件を満たしている場合true
	/// </summary>
	public bool VoteButtonAvailable { get; set; }
	/// <summary>
	/// 総選挙結果ボタン表示フラグ
	/// サーバーで表示条件を満たしている場合true
	/// </summary>
	public bool ResultButtonAvailable { get; set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		Election = dictionary.ConvertToEntity<Election>(ValueKey.Election);
		ElectionUser = dictionary.ConvertToEntity<ElectionUser>(ValueKey.ElectionUser);
		Characters = dictionary.ConvertToEntityList<Character>(ValueKey.Characters);
		Bgms = dictionary.ConvertToEntityList<Bgm>(ValueKey.Bgms);
		FirstAccess = dictionary.Value<bool>(ValueKey.FirstAccess);
		NextDayTicketCount = dictionary.Value<int>(ValueKey.NextDayTicketCount);
		VoteButtonAvailable = dictionary.Value<bool>(ValueKey.VoteButtonAvailable);
		ResultButtonAvailable = dictionary.Value<bool>(ValueKey.ResultButtonAvailable);

		// Only BGM codes are collected; character assets are not added to this list.
		var assetCodes = new List<string>();

		Bgms.ForEach(_bgm =>
		{
			// Entries whose BgmAssetCode is null or empty are skipped. The list therefore holds at
			// most one code per BGM entry, and a code shared by several entries appears once for
			// each of them. For example, three entries where one has an empty code give two codes.
			if (!string.IsNullOrEmpty(_bgm.BgmAssetCode))
				assetCodes.Add(_bgm.BgmAssetCode);
		});

		LazyAssetCodes = assetCodes;
	}
}
