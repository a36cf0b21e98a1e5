/*
 * Requests a character's birthday present room at a path containing the id. It sends no query
 * values and parses the reply as CharacterBirthdayPresentRoomResponse.
 */
using System.Collections.Generic;

public class CharacterBirthdayPresentRoomRequest : ServerRequest
{
	private int id;

	public CharacterBirthdayPresentRoomRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/characters/{0}/birthday_present_room", this.id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterBirthdayPresentRoomResponse();
	}
}
