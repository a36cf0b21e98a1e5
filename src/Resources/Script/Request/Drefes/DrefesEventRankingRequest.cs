/*
 * Builds the request for one drefes event's ranking. The path embeds the event id, and the query
 * repeats the id. It adds page and navigated_rank only when each was given. CreateResponse
 * supplies the DrefesEventRankingResponse that receives the reply.
 */
using System.Collections.Generic;

public class DrefesEventRankingRequest : ServerRequest
{
	private int? page;

	private int? navigatedRank;

	private int id = 1;

	/// <summary>
	/// Both optional arguments default to null, which keeps their keys out of the query. For
	/// example, id 5 with page 2 gives id="5" and page="2" but no navigated_rank.
	/// </summary>
	public DrefesEventRankingRequest(int id, int? page = null, int? navigatedRank = null)
	{
		this.id = id;
		this.page = page;
		this.navigatedRank = navigatedRank;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/ranking");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>
		{
			{
				DrefesEventRankingRequest.ValueKey.Id,
				this.id.ToString()
			}
		};
		if (page.HasValue)
		{
			dictionary.Add(DrefesEventRankingRequest.ValueKey.Page, this.page.ToString());
		}
		if (navigatedRank.HasValue)
		{
			dictionary.Add(DrefesEventRankingRequest.ValueKey.NavigatedRank, this.navigatedRank.ToString());
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesEventRankingResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";

		public static readonly string Page = "page";

		public static readonly string NavigatedRank = "navigated_rank";
	}
}
