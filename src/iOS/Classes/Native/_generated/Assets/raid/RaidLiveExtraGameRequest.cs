/*
 * Requests a raid live's extra game with the default GET. The live id goes in the path and two
 * optional flags go in the parameters.
 */
using System.Collections.Generic;

public class RaidLiveExtraGameRequest : ServerRequest
{
	private string id;
	private bool extraGameFirstPlay;
	private bool extraGameFirstBonus;

	public RaidLiveExtraGameRequest(string id, bool extraGameFirstPlay, bool extraGameFirstBonus)
	{
		this.id = id;
		this.extraGameFirstPlay = extraGameFirstPlay;
		this.extraGameFirstBonus = extraGameFirstBonus;
	}

	public override string RequestPath
	{
		get
		{
			// Example: id "abc" gives /raid_lives/abc/extra_game.
			return string.Format("/raid_lives/{0}/extra_game", id);
		}
	}
		
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		// Each flag is added only when true, as a bool rather than a string. With both false the
		// dictionary is empty; with both true it holds two entries.
		if (extraGameFirstPlay) dictionary.Add(ValueKey.ExtraGameFirstPlay, extraGameFirstPlay);
		if (extraGameFirstBonus) dictionary.Add(ValueKey.ExtraGameFirstBonus, extraGameFirstBonus);
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveExtraGameResponse();
	}
		
	private class ValueKey
	{
		public static readonly string ExtraGameFirstPlay = "extra_game_first_play";
		public static readonly string ExtraGameFirstBonus = "extra_game_first_bonus";
	}
}
