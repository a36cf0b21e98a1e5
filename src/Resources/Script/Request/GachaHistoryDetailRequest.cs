/*
 * Asks for one gacha history entry at a fixed path, passing the Index field as the string
 * parameter index. Index is a public field, so it can change after construction, and
 * CreateQueryDictionary reads whatever value it holds at that moment.
 */
using System.Collections.Generic;

public class GachaHistoryDetailRequest : ServerRequest
{
	public int Index;

	public GachaHistoryDetailRequest(int index)
	{
		Index = index;
	}

	public override string RequestPath
	{
		get
		{
			return "/gachas/history_detail";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{
				ValueKey.Index,
				Index.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new GachaHistoryDetailResponse();
	}

	private static class ValueKey
	{
		public static readonly string Index = "index";
	}
}
