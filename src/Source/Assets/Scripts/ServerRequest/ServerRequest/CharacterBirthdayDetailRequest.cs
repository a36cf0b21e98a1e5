/*
 * Requests a character's birthday detail at a path containing the id. It sends no query values and
 * parses the reply as CharacterBirthdayDetailResponse.
 */
using System.Collections.Generic;

public class CharacterBirthdayDetailRequest : ServerRequest
{
	private int id;

	public CharacterBirthdayDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return string.Format("/characters/{0}/birthday", this.id.ToString());
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterBirthdayDetailResponse();
	}
}
