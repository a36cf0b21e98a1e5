/*
 * Fetches raid live units with a parameterless GET, handing the LazyAssetCodeKeys the caller set
 * to each response it creates.
 */
using System.Collections.Generic;

public class RaidLiveUnitListRequest : ServerRequest
{
	public IEnumerable<string> LazyAssetCodeKeys;

	public override string RequestPath
	{
		get
		{
			return "/raid_live/units";
		}
	}

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new RaidLiveUnitListResponse()
		{
			LazyAssetCodeKeys = LazyAssetCodeKeys
		};
	}

	private class ValueKey
	{
	}
}
