/*
 * Fetches one road's detail with the default GET. The id appears both in the user/roads/{id} path
 * and as the id parameter.
 */
using System.Collections.Generic;

public class RoadDetailRequest : ServerRequest
{
	private int ID;  

	public RoadDetailRequest(int ID)
	{
		this.ID = ID;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("user/roads/{0}", ID);
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object> {
			{ ValueKey.ID, ID }
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new RoadDetailResponse();
	}

	private class ValueKey
	{
		public static readonly string ID = "id";
	}
}
