/*
 * Builds the album list request. The constructor's id is sent as a string query value under the
 * key, and the reply is parsed as AlbumListResponse.
 */
using System.Collections.Generic;

public class AlbumListRequest : ServerRequest
{
    private class ValueKey
    {
		public static readonly string Key = "key";
	}

	public int id;

	public AlbumListRequest(int id)
	{
		this.id = id;
	}

	public override string RequestPath
	{
		get
		{
			return "path";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary.Add(ValueKey.Key, this.id.ToString());
		return dictionary;
	}

	public override ServerResponse CreateResponse()
	{
		return new AlbumListResponse();
	}
}
