/*
 * Request to /user/character_rooms/top with the character id as the character_id query value,
 * converted to a string; the reply is read as a CharacterRoomTopResponse.
 */
using System.Collections.Generic;

public class CharacterRoomTopRequest : ServerRequest
{
	private int characterId;

	public CharacterRoomTopRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_rooms/top"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterRoomTopResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
