/*
 * Requests one Drefes by id. The id goes into the path, e.g. 7 gives /drefeses/7, and also into
 * the query as a string under the key id; the reply is a DrefesDetailResponse.
 */
using System.Collections.Generic;

public class DrefesDetailRequest : ServerRequest
{
	private int drefesId;

	public DrefesDetailRequest(int drefesId)
	{
		this.drefesId = drefesId;
	}

	public override string RequestPath
	{
		get
		{
			return "/drefeses/" + drefesId.ToString();
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.DrefesId, drefesId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new DrefesDetailResponse();
	}
	
	private class ValueKey
	{
		public static readonly string DrefesId = "id";
	}
}
