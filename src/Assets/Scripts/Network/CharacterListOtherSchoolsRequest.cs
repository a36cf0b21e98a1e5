/*
 * Requests the list from /characters/other_school_characters with no parameters, using the base
 * class's default method type, and produces a CharacterListOtherSchoolsResponse.
 */
using System.Collections.Generic;

public class CharacterListOtherSchoolsRequest : ServerRequest
{
	public CharacterListOtherSchoolsRequest()
	{
	}

	public override string RequestPath { get { return "/characters/other_school_characters"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterListOtherSchoolsResponse();
	}
}
