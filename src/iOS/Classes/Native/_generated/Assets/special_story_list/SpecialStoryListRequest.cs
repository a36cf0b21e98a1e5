/*
 * Fetches one special campaign story list with the default GET, passing specialListId as an int
 * parameter rather than in the path.
 */
using System.Collections.Generic;

public class SpecialStoryListRequest : ServerRequest
{
	private int specialListId;

	public SpecialStoryListRequest (int specialListId)
	{
		this.specialListId = specialListId;
	}

	public override string RequestPath
	{
		get
		{
			return "/stories/special_campaign";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var param = new Dictionary<string, object> ();
		// The path is fixed, so this parameter alone picks the list.
		param.Add(ValueKey.SpecialListId, specialListId);
		return param;
	}

	public override ServerResponse CreateResponse()
	{
		return new SpecialStoryListResponse();
	}

	private class ValueKey
	{
		public static readonly string SpecialListId = "special_list_id";
	}
}
