/*
 * Posts an appeal for one raid live. The id fills the path, and the LP choice is sent as its
 * integer value in string form. The extra game first play flag is sent only when it is true.
 */
using System.Collections.Generic;

public class RaidLiveAppealRequest : ServerRequest
{
	private string id;
	private int lp;
	private bool extraGameFirstPlay;

	public RaidLiveAppealRequest(string id, RaidLive.UseLPType lp, bool extraGameFirstPlay)
	{
		this.id = id;
		this.lp = (int)lp;
		this.extraGameFirstPlay = extraGameFirstPlay;
	}

	public override string RequestPath
	{
		get
		{
			var tmpl = "/raid_lives/{0}/appeal";
			return string.Format(tmpl, id);
		}
	}
		
	public override MethodType MethodType
	{
		get
		{
			return MethodType.POST;
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(ValueKey.Lp, lp.ToString());
		// A false flag adds no key, so the server sees the flag as absent rather than false.
		if (extraGameFirstPlay) dictionary.Add(ValueKey.ExtraGameFirstPlay, extraGameFirstPlay);
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveAppealResponse();
	}

	private class ValueKey
	{
		public static readonly string Lp = "lp";
		public static readonly string ExtraGameFirstPlay = "extra_game_first_play";
	}
}
