/*
 * Requests one character's entry from /user/character_loves/detail, sending the character ID as a
 * string under character_id, and produces a CharacterLoveDetailResponse.
 */
using System.Collections.Generic;

public class CharacterLoveDetailRequest : ServerRequest
{
	private int characterId;

	public CharacterLoveDetailRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_loves/detail"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterLoveDetailResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
