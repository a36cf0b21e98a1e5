/*
 * Room entity that adds only a constant 0 named EmptySecondCharacterId.
 */
using GameKit;

public class UserCharacterRoom : UserCharacterRoomBase
{
	public static readonly int EmptySecondCharacterId = 0;
}
