/*
 * Builds the story list request for /stories and parses the reply as a StoryListResponse.
 * SearchType, CharacterId and Page are optional, and only the ones that are set become query
 * entries.
 */
using System.Collections.Generic;

public class StoryListRequest : ServerRequest
{
	public StoryListRequest() { }

	public override string RequestPath { get { return "/stories"; } }

	public Story.SearchType? SearchType { get; set; }
	public int? CharacterId { get; set; }
	public int? Page { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// When all three are null, the method returns null instead of an empty dictionary.
		if (SearchType != null ||
			CharacterId != null || 
			Page != null) 
		{
			Dictionary<string, object> queryDictionary = new Dictionary<string, object>();
			// Each value is stored as a string. SearchType goes as its integer, so a type of value
			// 3 becomes "3", and CharacterId 15 becomes "15".
			if (SearchType != null) queryDictionary.Add  (ValueKey.SearchTypeId, 	((int)SearchType.Value).ToString());
			if (CharacterId != null) queryDictionary. Add(ValueKey.CharacterId,		CharacterId.Value.ToString());
			if (Page != null) queryDictionary. Add		 (ValueKey.Page, 			Page.Value.ToString());
			return queryDictionary;
		}
		else 
		{
			return null;
		}
	}

	public override ServerResponse CreateResponse()
	{
		return new StoryListResponse();
	}

	private class ValueKey
	{
		public static readonly string SearchTypeId 	 = "search_type_id";
		public static readonly string CharacterId 	 = "character_id";
		public static readonly string Page			 = "page";
	}

}
