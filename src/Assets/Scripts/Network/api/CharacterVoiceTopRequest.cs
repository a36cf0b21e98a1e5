/*
 * Request to /voices/top with the character id as the character_id query value, converted to a
 * string; the reply is read as a CharacterVoiceTopResponse.
 */
using System.Collections.Generic;

public class CharacterVoiceTopRequest : ServerRequest
{
	private int characterId;

	public CharacterVoiceTopRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return "/voices/top"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterVoiceTopResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
