/*
 * Claims all point bonuses of one normal event as a POST. It formats the id into the path and
 * sends only the page as a string. The reply goes into an EventPointBonusesResponse, the same type
 * the listing request creates.
 */
using System.Collections.Generic;

public class EventReceiveAllPointBonusesRequest : ServerRequest
{
	private int id;
	private int page;
	public EventReceiveAllPointBonusesRequest(int id, int page)
	{
		this.id = id;
		this.page = page;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/event/normal/{0}/receive_all_point_bonuses", id.ToString());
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
		return new Dictionary<string, object>
		{
			{
				ValueKey.Page,
				page.ToString()
			}
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new EventPointBonusesResponse();
	}

	private class ValueKey
	{
		public static readonly string Page = "page";
	}
}
