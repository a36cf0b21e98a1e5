using System.Collections.Generic;

public static class AssetDictionaryExtensions
{
	/// <summary>
	/// The asset of the code, or null when the dictionary does not hold it.
	/// </summary>
	public static Asset Asset(this Dictionary<string, Asset> assetDictionary, string assetCode)
	{
		Asset asset = null;
		if (assetDictionary != null && assetCode != null)
		{
			assetDictionary.TryGetValue(assetCode, out asset);
		}
		return asset;
	}
}
