/*
 * Holds the server's reply to updating a character room: the Character, the user's room as a
 * UserCharacterRoom, and the Costume and Background. AfterInitialize converts each one from the
 * decoded dictionary under its ValueKey key, with the CharacterRoom property read from
 * character_room. The setters are private, so the values stay as parsed.
 */
using System.Collections;

public class CharacterRoomUpdateResponse : ServerResponse
{
	public CharacterRoomUpdateResponse()
	{
	}
	
	public Character Character {
		get;
		private set;
	}

	public UserCharacterRoom CharacterRoom {
		get;
		private set;
	}
	
	public Costume Costume {
		get;
		private set;
	}

	public Background Background {
		get;
		private set;
	}


	protected override void AfterInitialize(IDictionary dictionary)
	{
		Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
		CharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom>(ValueKey.CharacterRoom);
		Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
		Background = dictionary.ConvertToEntity<Background>(ValueKey.Background);
	}
	
	private class ValueKey
	{
		public static readonly string Character = "character";
		public static readonly string CharacterRoom = "character_room";
		public static readonly string Costume = "costume";
		public static readonly string Background = "background";
	}
}
