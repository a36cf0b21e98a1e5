/*
 * Requests mini costumes for one character, sending its ID as a string under character_id.
 */
using System.Collections.Generic;

public class CharacterMiniCostumeListRequest : ServerRequest
{
	private int characterId;

	public CharacterMiniCostumeListRequest(int characterId)
	{
		this.characterId = characterId;
	}

	/// <summary>
	/// The format string has no placeholder, so the path stays /user/mini_costumes and the
	/// character ID reaches the server only through the parameters.
	/// </summary>
	public override string RequestPath { get { return string.Format("/user/mini_costumes", characterId.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterMiniCostumeListResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
	}
}
