/*
 * A server request for one staff roll by id, with no query parameters, whose reply is parsed into
 * a StaffRollResponse.
 */
using System.Collections.Generic;

public class StaffRollRequest : ServerRequest
{
	private int id;

	public StaffRollRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			// For example, id 12 gives "/staff_rolls/12".
			return string.Format("/staff_rolls/{0}", id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new StaffRollResponse();
	}
}
