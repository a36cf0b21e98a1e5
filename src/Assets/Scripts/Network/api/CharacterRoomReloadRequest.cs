/*
 * Requests /user/character_rooms/reload for one character, sending its ID as a string under
 * character_id, and produces a CharacterRoomReloadResponse. MethodType is not overridden, so the
 * base class's default applies.
 */
using System.Collections.Generic;

public class CharacterRoomReloadRequest : ServerRequest
{
	private int characterId;

	public CharacterRoomReloadRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/user/character_rooms/reload"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterRoomReloadResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
