/*
 * Requests characters from /characters with no parameters. Whatever LazyAssetCodeKeys holds when
 * CreateResponse is called is copied into the CharacterListResponse.
 */
using System.Collections.Generic;

public class CharacterListRequest : ServerRequest
{
	public CharacterListRequest()
	{
	}

	public override string RequestPath { get { return "/characters"; } }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterListResponse()
		{
			LazyAssetCodeKeys = LazyAssetCodeKeys,
		};
	}
	public IEnumerable<string> LazyAssetCodeKeys;
}
