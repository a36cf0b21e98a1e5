/*
 * Builds the chapter list request for /chapters and parses the reply as a
 * StoryChapterListResponse. Of its three optional filters, only the ones the caller has set are
 * sent.
 */
using System.Collections.Generic;

public class StoryChapterListRequest : ServerRequest
{
	public StoryChapterListRequest() { }

	public override string RequestPath { get { return "/chapters"; } }

	public Story.SearchType? SearchType { get; set; }
	public int? Page { get; set; }
	public bool? Unread { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// When no filter is set, the method returns null rather than an empty dictionary.
		if (SearchType != null ||
			Page != null ||
			Unread != null)
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			// The enum is sent as its integer value in text, so a SearchType whose value is 2
			// becomes "2".
			if (SearchType != null) 	result.Add(ValueKey.SearchTypeId, 	((int)SearchType.Value).ToString());
			if (Page != null) 			result.Add(ValueKey.Page, 			Page.Value.ToString());
			// bool.ToString gives "True" or "False", so Unread = true is sent as "True".
			if (Unread != null) 		result.Add(ValueKey.Unread, 		Unread.Value.ToString());
			return result;
		}
		else
		{
			return null;
		}
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryChapterListResponse();
	}

	private class ValueKey
	{
		public static readonly string SearchTypeId 	= "search_type_id";
		public static readonly string Page 			= "page";
		public static readonly string Unread 		= "unread";
	}
}
