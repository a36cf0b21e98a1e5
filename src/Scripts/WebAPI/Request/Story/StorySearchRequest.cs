/*
 * Builds the story search query for /stories/search and parses the result as a
 * StorySearchResponse. The two enum filters and the character list are optional. The favorite and
 * unread flags are sent on every call.
 */
using System.Collections.Generic;


public class StorySearchRequest : ServerRequest
{
	public StorySearchRequest() { }

	public override string RequestPath { get { return "/stories/search"; } }

	public Story.SearchType? SearchType 		{ get; set; }
	public Story.SearchSeasonType? SearchSeasonType 	{ get; set; }
	public List<int> CharacterIds 				{ get; set; }
	public bool FavoriteOnly					{ get; set; }
	public bool UnreadOnly						{ get; set; }

	/// <summary>
	/// This method never returns null: the result always holds at least favorite_only and
	/// unread_only.
	/// </summary>
	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> result = new Dictionary<string, object>();
		// Enums go as integer text, so a season type of value 1 becomes "1".
		if (SearchType != null) result.Add		(ValueKey.SearchTypeId, 			((int)SearchType.Value).ToString());
		if (SearchSeasonType != null) result.Add	(ValueKey.SearchSeasonTypeId, 			((int)SearchSeasonType.Value).ToString());
		// CharacterIds is added only when ListUtil.IsNullOrEmpty returns false, and the list
		// object itself, not text, becomes the value.
		if (!ListUtil.IsNullOrEmpty(CharacterIds)) result.Add	(ValueKey.CharacterIds, CharacterIds);
		// Both flags go in as boxed bools, so false is sent too rather than left out.
		result.Add(ValueKey.FavoriteOnly, FavoriteOnly);
		result.Add(ValueKey.UnreadOnly, UnreadOnly);
		return result;
	}

	public override ServerResponse CreateResponse()
	{
		return new StorySearchResponse();
	}

	private class ValueKey
	{
		public static readonly string SearchTypeId 	 	= "search_type_id";
		public static readonly string SearchSeasonTypeId 	= "search_season_type_id";
		public static readonly string CharacterIds 	 	= "character_ids[]";
		public static readonly string FavoriteOnly		= "favorite_only";
		public static readonly string UnreadOnly		= "unread_only";
	}
}
