/*
 * Keeps the set of preloadable assets, loads the ones a screen asks for, and hands assets out by
 * code. StorePrepareLoadAssets must run first: it keeps only Preload assets, releases those not on
 * the global list, and records the version. LoadOnWillAppear merges that set with preloadable
 * audio from AudioAssetStore and loads requested entries that are not yet loaded. When switching
 * screens, it also releases loaded entries that are no longer requested. GetAsset looks in
 * LocalAssetService first, then AudioAssetStore, then its own map.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class PreloadAssetService : Service<PreloadAssetService>
{
    private Dictionary<string, Asset> assetMap;

    /// <summary>
    /// Set by StorePrepareLoadAssets; until then, GetAsset skips assetMap.
    /// </summary>
    private bool IsInitialized = false;

    public int CurrentPreloadAssetsVersion { get; private set; }


    #region Prepare
    public PreloadAssetService() : base() { }

    /// <summary>
    /// Replaces any earlier map, so assets from a previous call that are missing now are no longer
    /// tracked.
    /// </summary>
    public void StorePrepareLoadAssets(Dictionary<string, Asset> assets, int preloadAssetsVersion)
    {
        this.assetMap = new Dictionary<string, Asset>();

        foreach (var assetPair in assets)
        {
            if (assetPair.Value.Preload && !this.assetMap.ContainsKey(assetPair.Key))
            {
                this.assetMap.Add(assetPair.Key, assetPair.Value);
            }
        }

        // 追加ロード等によってはロード不要なものをアンロードする
        foreach (var assetPair in this.assetMap)
        {
            // Only assets on the global list keep their loaded objects here.
            if (!PreloadAssetCodeLists.Globals.Contains(assetPair.Key))
            {
                assetPair.Value.ReleaseObjects();
            }
        }

        this.CurrentPreloadAssetsVersion = preloadAssetsVersion;
        this.IsInitialized = true;
    }

    /// <summary>
    /// This is the non-switching load: nothing is released, and no switchCompletion is passed, so a
    /// load error is only logged.
    /// </summary>
    public void Load(List<string> temporaryAssetCodes, Action<Dictionary<string, Asset>> onSuccess)
    {
        LoadOnWillAppear(temporaryAssetCodes, onSuccess, null, false);
    }

    /// <summary>
    /// Copying assetMap throws when StorePrepareLoadAssets has not run yet, because the map is
    /// still null.
    /// </summary>
    public void LoadOnWillAppear(List<string> temporaryAssetCodes, Action<Dictionary<string, Asset>> onSuccess, Action<IControllerTransitionStatus> switchCompletion, bool isSwitch = false)
    {
        // Global only
        Dictionary<string, Asset> allAssetMap = new Dictionary<string, Asset>(this.assetMap);
        // audios(AssetBundle)
        foreach (KeyValuePair<string, Asset> pair in AudioAssetStore.SharedInstance.AssetDictionary)
        {
            if (pair.Value.Preload)
            {
                allAssetMap.Add(pair.Key, pair.Value);
            }
        }

        var targetAssets = new Dictionary<string, Asset>();
        foreach (var pair in allAssetMap)
        {
            // Example: the requested codes are [a], and b is loaded, unrequested and not global.
            // Then a is queued only if it is unloaded, and b is released only when isSwitch is
            // true.
            if (temporaryAssetCodes.Contains(pair.Key))
            {
                if (!pair.Value.IsLoaded)
                {
                    targetAssets.Add(pair.Key, pair.Value);
                }
            }
            else if (isSwitch && pair.Value.IsLoaded)
            {
                // 切り替えの時はもういらないものは削除しておく
                if (!PreloadAssetCodeLists.Globals.Contains(pair.Key))
                {
                    pair.Value.ReleaseObjects();
                }
            }
        }

        var loader = new ResourceLoader();
        loader.Load(targetAssets, (ResourceLoader _loader) =>
        {
            if (_loader.IsErrorOccurred)
            {
                LogUtil.DebugLog("Loading Preload Assets Failed");
                if (switchCompletion != null)
                {
                    // On error only switchCompletion is told; onSuccess is not called.
                    switchCompletion(new ControllerTransitionStatus(1001));
                }
            }
            else
            {
                LogUtil.DebugLog("Loading Preload Assets Succeeded");

                foreach (var pair in _loader.DestAssetDictionary)
                {
                    // Loaded audio-only entries are not written into assetMap, and onSuccess
                    // receives all of assetMap rather than just the loaded subset.
                    if (this.assetMap.ContainsKey(pair.Key))
                    {
                        this.assetMap[pair.Key] = pair.Value;
                    }
                }

                onSuccess(this.assetMap);
            }
        });
    }

    public void SwitchOnWillAppear(List<string> temporaryAssetCodes, Action<Dictionary<string, Asset>> onSuccess, Action<IControllerTransitionStatus> switchCompletion)
    {
        LoadOnWillAppear(temporaryAssetCodes, onSuccess, switchCompletion, true);
    }

    /// <summary>
    /// Returns null for a null code or when no source has the asset. Audio found directly in
    /// AudioAssetStore counts only if it is marked Preload.
    /// </summary>
    public Asset GetAsset(string assetCode)
    {
        if (assetCode == null)
        {
            return null;
        }

        Asset val = null;
        if (!LocalAssetService.SharedInstance.TryGetAsset(assetCode, out val))
        {
            // 音 : オーディオアセットは AudioAssetStore から最初にチェック
            if (AudioAssetStore.SharedInstance.ContainsAssetCode(assetCode))
            {
                Asset tmpAsset = AudioAssetStore.SharedInstance.Get(assetCode);
                if (tmpAsset.Preload)
                {
                    val = tmpAsset;
                }
            }
            if( val == null )
            {
                if (this.IsInitialized)
                {
                    this.assetMap.TryGetValue(assetCode, out val);
                }
            }
        }

        return val;
    }

    public T GetMainAsset<T>(string assetCode) where T : UnityEngine.Object
    {
        T val = null;

        Asset asset = this.GetAsset(assetCode);
        if (asset != null)
        {
            val = asset.GetMainAsset<T>();
        }

        return val;
    }

    /// <summary>
    /// A loaded asset or a null result reaches the callback synchronously. An unloaded non-audio
    /// asset is cloned first, so LazyLoad runs on the copy rather than on the shared instance.
    /// </summary>
    public void GetAsset(string assetCode, Action<Asset> callback)
    {
        Asset asset = this.GetAsset(assetCode);

        if (asset != null)
        {
            if (asset.IsLoaded)
            {
                callback(asset);
            }
            else if (asset.IsAudio)
            {
                // オーディオアセットはクローンしない
                asset.LazyLoad(() =>
                {
                    callback(asset);
                });
            }
            else
            {
                Asset clonedAsset = asset.Clone() as Asset;
                clonedAsset.LazyLoad(() =>
                {
                    callback(clonedAsset);
                });
            }
        }
        else
        {
            callback(asset);
        }
    }
    #endregion
}
