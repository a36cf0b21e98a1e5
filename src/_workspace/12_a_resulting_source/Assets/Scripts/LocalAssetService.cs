/*
 * Builds a fixed table of bundled local assets, registers it with the shared audio store, loads
 * the entries that still need loading, and then answers lookups by asset code. StoreAndLoad does
 * this work once and reports through its completion callback. Initialize clears the done flag, so
 * the next StoreAndLoad rebuilds everything. TryGetAsset checks the audio store before the local
 * table, and reads the local table only after loading has finished.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using GameKit;


public class LocalAssetService : Service<LocalAssetService>
{
    /// <summary>
    /// Null until the first StoreAndLoad. Codes that the audio store reports having are removed
    /// from this table before the load starts.
    /// </summary>
    private Dictionary<string, Asset> localAssets = null;
    private bool isStoredAndLoaded = false;



    #region Initialization
    public LocalAssetService() : base() { }

    public void Initialize()
    {
        isStoredAndLoaded = false;
    }

    /// <summary>
    /// When loading is already done, completion runs at once on the calling stack. Otherwise it
    /// runs from the loader callback, after isStoredAndLoaded has been set.
    /// </summary>
    public void StoreAndLoad(Action completion)
    {
        if (isStoredAndLoaded)
        {
            completion();
        }
        else
        {
            localAssets = CreateLocalAssetDictionary();

            // 音 : AudioAssetStore へ格納
            AudioAssetStore.SharedInstance.Store(localAssets);

            // 音 : AudioAssetStore にあるものは対象から除外する
            List<string> overlapAssetCodes = new List<string>();
            foreach(KeyValuePair<string, Asset> pair in this.localAssets)
            {
                if( AudioAssetStore.SharedInstance.ContainsAssetCode( pair.Key ) )
                {
                    overlapAssetCodes.Add( pair.Key );
                }
            }

            // 音 : すでにローカルにあるオーディオアセットも対象から除外する
            Dictionary<string, Asset> targetAssets = new Dictionary<string, Asset>();
            foreach( KeyValuePair<string, Asset> pair in this.localAssets )
            {
                // An entry is skipped only when it is audio and already loaded, so non-audio
                // assets are always queued.
                if( !pair.Value.IsAudio || !pair.Value.IsLoaded )
                {
                    targetAssets.Add( pair.Key, pair.Value );
                }
            }

            // 共通のキーは削除しておく
            foreach( string assetCode in overlapAssetCodes )
            {
                if( this.localAssets.ContainsKey( assetCode ) )
                {
                    this.localAssets.Remove( assetCode );
                }
            }

            var loader = new ResourceLoader();
            loader.Load(targetAssets, (ResourceLoader _loader) =>
            {
                // 音 : ロードしたオーディオアセットも localAssets に対して書き込み
                foreach(KeyValuePair<string, Asset> pair in _loader.DestAssetDictionary)
                {
                    // Only codes still in localAssets are written back, so loaded results for
                    // codes removed as overlaps are dropped.
                    if (this.localAssets.ContainsKey(pair.Key))
                    {
                        this.localAssets[pair.Key] = pair.Value;
                    }
                }

                this.isStoredAndLoaded = true;
                completion();
            });
        }
    }

    public bool TryGetAsset(string assetCode, out Asset asset)
    {
        asset = null;

        // 音 : オーディオアセットは AudioAssetStore から最初にチェック
        if (AudioAssetStore.SharedInstance.ContainsAssetCode(assetCode))
        {
            Asset tmpAsset = AudioAssetStore.SharedInstance.Get(assetCode);
            // An audio-store asset that is an asset bundle is not returned here, and the local
            // table is checked instead.
            if( !tmpAsset.IsAssetBundle() )
            {
                asset = tmpAsset;
            }
        }

        // 次に LocalAssetService のアセットをチェック
        if (asset == null && this.localAssets != null && this.isStoredAndLoaded)
        {
            this.localAssets.TryGetValue(assetCode, out asset);
        }

        if (asset == null)
        {
            return false;
        }

        return true;
    }
    #endregion



    #region Local Asset Detail
    public class AssetCode
    {
        public static readonly string BGMTop = "bgm_top";
    }

    private Dictionary<string, Asset> CreateLocalAssetDictionary()
    {
        Dictionary<string, Asset> assets = new Dictionary<string, Asset>();

        // アセットを追加する
        Asset asset = null;

        // The table holds a single entry; adding another with the same Code would make Add throw.
        asset = new Asset("Audio/BGM/bgm_top");
        asset.Code = AssetCode.BGMTop;
        assets.Add(asset.Code, asset);

        return assets;
    }
    #endregion
}
