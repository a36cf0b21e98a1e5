/*
 * Request that puts the character id in the path /characters/{id}, sends no query values and reads
 * the reply as a CharacterDetailResponse.
 */
using System.Collections.Generic;

public class CharacterDetailRequest : ServerRequest
{
	private int characterId;

	public CharacterDetailRequest(int characterId)
	{
		this.characterId = characterId;
	}

	public override string RequestPath { get { return string.Format("/characters/{0}", characterId.ToString()); } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterDetailResponse();
	}
}
