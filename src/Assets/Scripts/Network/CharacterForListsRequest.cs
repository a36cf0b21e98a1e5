/*
 * Requests character entries from /characters/character_for_lists, optionally filtered by
 * AssetTypes. The filter values are sent as their integer enum values under asset_type_ids[].
 */
using System.Collections.Generic;

public class CharacterForListsRequest : ServerRequest
{
	public CharacterForListsRequest()
	{
	}

	public override string RequestPath { get { return "/characters/character_for_lists"; } }

	public List<CharacterForList.AssetType> AssetTypes { get; set; }

	public override Dictionary<string, object> CreateQueryDictionary()
	{
		// Null or empty AssetTypes yields null, so no filter is sent.
		if (!ListUtil.IsNullOrEmpty(AssetTypes))
		{
			var d = new Dictionary<string, object>();
			// ConvertAll builds a new List<int> and leaves AssetTypes untouched.
			var list = AssetTypes.ConvertAll((CharacterForList.AssetType _assetType) => (int)_assetType);
			d.Add(ValueKey.AssetTypeIds, list);
			return d;
		}
		return null;
	}

	public override ServerResponse CreateResponse()
	{
		return new CharacterForListsResponse();
	}

	private class ValueKey
	{
		public static readonly string AssetTypeIds = "asset_type_ids[]";
	}
}
