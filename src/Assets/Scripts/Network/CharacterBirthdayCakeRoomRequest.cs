/*
 * Request that puts the birthday id in the path /character/birthdays/{id}/cake_room, sends no
 * query values and reads a CharacterBirthdayCakeRoomResponse.
 */
using System.Collections.Generic;

public class CharacterBirthdayCakeRoomRequest : ServerRequest
{
	private int id;

	public CharacterBirthdayCakeRoomRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath { get { return string.Format("/character/birthdays/{0}/cake_room", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterBirthdayCakeRoomResponse();
	}
}
