/*
 * Request that puts the birthday id in the path /character/birthdays/{id}/3rd_detail, sends no
 * query values and reads a CharacterBirthday3rdDetailResponse.
 */
using System.Collections.Generic;

public class CharacterBirthday3rdDetailRequest : ServerRequest
{
	private int id;

	public CharacterBirthday3rdDetailRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath { get { return string.Format("/character/birthdays/{0}/3rd_detail", id.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterBirthday3rdDetailResponse();
	}
}
