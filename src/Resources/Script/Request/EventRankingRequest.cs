/*
 * Requests the ranking of one normal event. The id appears both in the path and in the query, page
 * is always sent, and navigated_rank is sent only when supplied. EventRankingResponse receives the
 * reply.
 */
using System.Collections.Generic;

public class EventRankingRequest : ServerRequest
{
	private int page;

	private int? navigatedRank;

	private int id = 1;

	/// <summary>
	/// Unlike the drefes ranking request, page is a plain int defaulting to 0, so leaving it out
	/// still sends page="0".
	/// </summary>
	public EventRankingRequest(int id, int page = 0, int? navigatedRank = null)
	{
		this.id = id;
		this.page = page;
		this.navigatedRank = navigatedRank;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/event/normal/", id.ToString() + "/ranking");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{
				EventRankingRequest.ValueKey.Id,
				this.id.ToString()
			},
			{
				EventRankingRequest.ValueKey.Page,
				this.page.ToString()
			}
		};
		if (navigatedRank.HasValue)
		{
			dictionary.Add(EventRankingRequest.ValueKey.NavigatedRank, this.navigatedRank.ToString());
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new EventRankingResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";

		public static readonly string Page = "page";

		public static readonly string NavigatedRank = "navigated_rank";
	}
}
