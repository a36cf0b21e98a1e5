/*
 * Requests voices from /voices for one character. character_id is always sent, and page is added
 * only when Page is set.
 */
using System.Collections.Generic;

public class CharacterVoiceListRequest : ServerRequest
{
	private int characterId;

	public CharacterVoiceListRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/voices"; } }

	public int? Page { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		var dic = new Dictionary<string, object>()
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
		if (Page != null)
		{
			// ToString on a nullable int with a value gives the digits of that value, so Page 3
			// sends "3".
			dic.Add(ValueKey.Page, Page.ToString());
		}
		return dic;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterVoiceListResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string Page = "page";
	}
}
