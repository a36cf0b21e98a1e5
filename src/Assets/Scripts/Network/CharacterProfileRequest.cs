/*
 * Request that puts the character id in the path /characters/{id}/profile, sends no query values
 * and reads a CharacterProfileResponse.
 */
using System.Collections.Generic;

public class CharacterProfileRequest : ServerRequest
{
	private int characterId;

	public CharacterProfileRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return string.Format("/characters/{0}/profile", characterId.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterProfileResponse();
	}
}
