/*
 * Claims all point bonuses of one drefes event as a POST, sending the page as a string parameter.
 * The reply is read into a DrefesEventPointBonusesResponse, the same response type the drefes
 * point-bonus listing request creates.
 */
using System.Collections.Generic;

public class DrefesEventReceiveAllPointBonusesRequest : ServerRequest
{
	private int id;
	private int page;
	public DrefesEventReceiveAllPointBonusesRequest(int id, int page)
	{
		this.id = id;
		this.page = page;
	}

	public override string RequestPath
	{
		get
		{
			return UrlUtil.Combine("/drefes/events/", id.ToString() + "/receive_all_point_bonuses");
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
		return new DrefesEventPointBonusesResponse();
	}

	private class ValueKey
	{
		public static readonly string Page = "page";
	}
}
