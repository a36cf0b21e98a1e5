/*
 * Reads a second character, its costume and its voices from a server response. When a character is
 * present, it also bundles the three into one RoomCharacterHelper.Settings value. All of this
 * happens in the AfterInitialize override of ServerResponse.
 */
using System.Collections;
using System.Collections.Generic;

public class CharacterRoomUpdateSecondCharacterResponse : ServerResponse {
	#region Property

	public Character SecondCharacter { get; private set; }

	public Costume SecondCharacterCostume { get; private set; }

	public List<Voice> SecondCharacterVoices { get; private set; }

	/// <summary>
	/// Stays null when the response has no second character, so callers must check it before
	/// passing it on.
	/// </summary>
	public RoomCharacterHelper.Settings SecondCharacterSettings{ get; private set; }

	#endregion


	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.SecondCharacter = dictionary.ConvertToEntity<Character> (ValueKey.SecondCharacter);
		this.SecondCharacterCostume = dictionary.ConvertToEntity<Costume> (ValueKey.SecondCharacterCostume);
		this.SecondCharacterVoices = dictionary.ConvertToEntityList<Voice> (ValueKey.SecondCharacterVoices);
		// Settings is built only when a character was read. The costume and voice list are copied
		// in as they came from the conversion calls, without a check of their own.
		if (SecondCharacter != null)
		{
			SecondCharacterSettings = new RoomCharacterHelper.Settings ();
			SecondCharacterSettings.Character = SecondCharacter;
			SecondCharacterSettings.Costume = SecondCharacterCostume;
			SecondCharacterSettings.Voices = SecondCharacterVoices;
		}
	}


	#region ValueKey

	/// <summary>
	/// Key names under which AfterInitialize looks up each entry; they must match the field names
	/// in the response.
	/// </summary>
	class ValueKey{
		public static readonly string SecondCharacter						= "second_character";
		public static readonly string SecondCharacterCostume				= "second_character_costume";
		public static readonly string SecondCharacterVoices					= "second_character_voices";
	}

	#endregion
}
