/*
 * Requests the still list from /stills for one character, sending its ID as a string under
 * character_id, and produces a CharacterStillListResponse. The base class's default method type
 * applies.
 */
using System.Collections.Generic;

public class CharacterStillListRequest : ServerRequest
{
	private int characterId;

	public CharacterStillListRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/stills"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterStillListResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
