/*
 * Requests a character's entries from /user/character_loves. character_id is always sent, and page
 * is added only when Page is set; both are sent as strings.
 */
using System.Collections.Generic;

public class CharacterLoveIndexRequest : ServerRequest
{
	private int characterId;

	public CharacterLoveIndexRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_loves"; } }

	public int? Page { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var dictionary = new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
		// With characterId 3 and Page 2, the parameters are character_id "3" and page "2"; a null
		// Page leaves page out.
		if (Page.HasValue)
		{
			dictionary.Add(ValueKey.Page, Page.Value.ToString());
		}
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterLoveIndexResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string Page = "page";
	}
}
