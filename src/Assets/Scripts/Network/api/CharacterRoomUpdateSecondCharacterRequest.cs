/*
 * Posts two character IDs to /user/character_rooms/update_second_character, sending both as
 * strings under character_id and second_character_id.
 */
using System.Collections.Generic;

public class CharacterRoomUpdateSecondCharacterRequest : ServerRequest
{
	private int characterId;
	private int secondCharacterId;

	/// <summary>
	/// Both IDs are fixed at construction and cannot be changed later, so one instance always sends
	/// the same pair. Nothing checks that the two IDs differ.
	/// </summary>
	public CharacterRoomUpdateSecondCharacterRequest(int characterId, int secondCharacterId)
	{
		this.characterId = characterId;
		this.secondCharacterId = secondCharacterId;
	}

	public override string RequestPath { get { return "/user/character_rooms/update_second_character"; } }

	public override MethodType MethodType { get { return MethodType.POST; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// For IDs 4 and 9, the parameters are "4" and "9".
		return new Dictionary<string, object>
		{
			{ ValueKey.CharacterId, characterId.ToString() },
			{ ValueKey.SecondCharacterId, secondCharacterId.ToString() },
		};
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterRoomUpdateSecondCharacterResponse();
	}

	private class ValueKey
	{
		public static readonly string CharacterId = "character_id";
		public static readonly string SecondCharacterId = "second_character_id";
	}
}
