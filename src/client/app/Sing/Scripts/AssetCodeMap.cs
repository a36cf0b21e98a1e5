using System.Collections.Generic;
using System.Collections;

using GameKit;

public class AssetCodeMap : IEntity
{
	class ValueKey
	{
	}

	public AssetCodeMap()
	{
		AssetCodeDictionary = new Dictionary<string, string> ();
	}
	
	public Dictionary<string, string> AssetCodeDictionary { get; private set; }
	
	// IEntity method
	public void Initialize (IDictionary dictionary)
	{
		// Replaces the whole dictionary and drops codes added before.
		AssetCodeDictionary = dictionary.ToDictionary<string>(); 
	}

	/// <summary>
	/// Returns an asset code corresponding to the key.
	/// </summary>
	/// <returns>an asset code</returns>
	/// <param name="key">a key</param>
	public string AssetCode(string key) {
		string assetCode = null;
		// A missing key leaves assetCode null.
		AssetCodeDictionary.TryGetValue (key, out assetCode);
		return assetCode;
	}

	public void AddAssetCode(string key, string value) {
		// Throws on a duplicate key, while the indexer setter overwrites it.
		AssetCodeDictionary.Add (key, value);
	}

	public string this[string key] {
		get {
			return AssetCode(key);
		}
		set {
			AssetCodeDictionary[key] = value;
		}
	}
}
