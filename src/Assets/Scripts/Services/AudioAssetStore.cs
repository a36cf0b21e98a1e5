/*
 * Caches audio assets by asset code in a singleton and works with AudioPlayService so that an
 * asset reported as playing is neither replaced nor released. Store merges an incoming dictionary
 * and skips non-audio and playing entries. UnloadStoppedAudioAssets unsets the clips and releases
 * the objects of stopped entries, and it spares preload assets unless asked. Initialize swaps in
 * an empty dictionary without releasing what the old one held.
 */
using System.Collections.Generic;
using GameKit;

public class AudioAssetStore : SingletonInstance<AudioAssetStore>
{
	// アセットコードをキーにしてAssetを保持
	private Dictionary<string, Asset> storedAudioAssetDictionary;

	public AudioAssetStore()
	{
		this.Initialize();
	}

	public Dictionary<string, Asset> AssetDictionary
	{
		get
		{
			return this.storedAudioAssetDictionary;
		}
	}

	/// <summary>
	/// 初期化を行う
	/// </summary>
	public void Initialize()
	{
		this.storedAudioAssetDictionary = new Dictionary<string, Asset>();
	}

	/// <summary>
	/// 辞書の中に指定したAssetCodeのアセットが含まれているか
	/// </summary>
	public bool ContainsAssetCode(string assetCode)
	{
		return this.storedAudioAssetDictionary.ContainsKey(assetCode);
	}

	/// <summary>
	/// Audioアセットを取得する
	/// </summary>
	public Asset Get(string assetCode)
	{
		return this.storedAudioAssetDictionary.Asset(assetCode);
	}

	/// <summary>
	/// 保持する
	/// </summary>
	public void Store(Dictionary<string, Asset> assetDictionary)
	{
		foreach (KeyValuePair<string, Asset> assetPair in assetDictionary)
		{
			// BGM, SE以外ならとばす
			if (!assetPair.Value.IsAudio)
			{
				continue;
			}

			// 再生中は保持したままにする
			if (Service<AudioPlayService>.SharedInstance.IsPlaying(assetPair.Value.Code, true))
			{
				continue;
			}

			// すでに保持されていたら
			if (this.ContainsAssetCode(assetPair.Key))
			{
				// A stored entry is swapped only when its CRC or Preload differs. In that case the
				// new asset goes in first, then the old one's clip is unset and its objects
				// released. When both values are equal, the stored asset stays and the incoming
				// one is ignored.
				Asset storedAsset = this.Get(assetPair.Key);
				// 違和感もって帰ってきたらupdate回す
				// たまにバグった状態になって、すでに同名保持してるのに_storedAssetDictionaryに加えられない
				if (storedAsset.CRC != assetPair.Value.CRC || storedAsset.Preload != assetPair.Value.Preload)
				{
					this.storedAudioAssetDictionary[assetPair.Key] = assetPair.Value;
					Service<AudioPlayService>.SharedInstance.UnsetAudioClip(storedAsset.Code);
					storedAsset.ReleaseObjects();
				}
			}
			// ディクショナリに追加
			else
			{
				this.storedAudioAssetDictionary.Add(assetPair.Key, assetPair.Value);
			}
		}
	}

	/// <summary>
	/// 削除する
	/// </summary>
	public void Remove(string assetCode)
	{
		if (this.ContainsAssetCode(assetCode))
		{
			// Drops only the entry; unlike UnloadStoppedAudioAssets, it neither unsets the clip
			// nor releases objects.
			this.storedAudioAssetDictionary.Remove(assetCode);
		}
	}

	/// <summary>
	/// 止まっているAudioAssetの情報を削除する。
	/// </summary>
	public void UnloadStoppedAudioAssets(bool includePreloadAssets = false)
	{
		// Keys are removed after the loop because removing from a Dictionary while enumerating it
		// throws InvalidOperationException.
		var removeKeys = new List<string>();

		foreach(var assetPair in this.storedAudioAssetDictionary)
		{
			if (!includePreloadAssets && assetPair.Value.Preload){
				continue;
			}

			// 再生中は保持したままにする
			if (Service<AudioPlayService>.SharedInstance.IsPlaying(assetPair.Value.Code, true))
			{
				continue;
			}

			Service<AudioPlayService>.SharedInstance.UnsetAudioClip(assetPair.Value.Code);
			assetPair.Value.ReleaseObjects();

			removeKeys.Add(assetPair.Key);
		}

		foreach(var key in removeKeys)
		{
			this.storedAudioAssetDictionary.Remove(key);
		}
	}
}
