/*
 * Lists the point bonuses of one normal event, sending both the id and the page as strings. The
 * one-argument constructor leaves page at its default of 0, so it behaves like asking for page 0.
 */
using System.Collections.Generic;

public class EventPointBonusesRequest : ServerRequest
{
	private int page;
	private int id = 1;
	public EventPointBonusesRequest(int id)
	{
		this.id = id;
	}
	public EventPointBonusesRequest(int id, int page)
	{
		this.id = id;
		this.page = page;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/event/normal/", id.ToString() + "/point_bonuses");
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{
				EventPointBonusesRequest.ValueKey.Id,
				this.id.ToString()
			},
			{
				EventPointBonusesRequest.ValueKey.Page,
				this.page.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new EventPointBonusesResponse();
	}

	private class ValueKey
	{
		public static readonly string Id = "id";

		public static readonly string Page = "page";
	}
}
