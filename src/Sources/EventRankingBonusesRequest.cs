/*
 * Lists the ranking bonuses of one normal event. The id is placed in the path and repeated as the
 * string parameter id, and EventRankingBonusesResponse is created for the reply.
 */
using System.Collections.Generic;

public class EventRankingBonusesRequest : ServerRequest
{
	private int id = 1;
	public EventRankingBonusesRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/event/normal/", id.ToString() + "/ranking_bonuses");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{
				EventRankingBonusesRequest.ValueKey.Id,
				this.id.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new EventRankingBonusesResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";
	}
}
