/*
 * Each Load copies the requested assets, resets the results and runs a coroutine that walks them
 * in order. Bundles go through AssetBundleClient inside ServerConnection Begin and End, and path
 * assets are read from Resources. Loaded assets are copied into DestAssetDictionary under the same
 * key, the progress callback runs after every asset, and the first failure sets IsErrorOccurred
 * and stops the loop before completion runs. Completion is skipped only when a bundle download
 * ends without a status code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// Loads assets one after another: an asset bundle is downloaded, any other asset is read from Resources.
	/// </summary>
	public class ResourceLoader
	{
		private static readonly float AssetBundleTimeoutSeconds = 30f;
		/// <summary>
		/// Per-bundle timeouts: 30 seconds normally, 120 when RequestIsPreloadAssetRequest is set.
		/// </summary>
		private static readonly float PreloadAssetBundleTimeoutSeconds = 120f;

		// requested assets
		public Dictionary<string, Asset> SrcAssetDictionary { get; private set; }

		// assets loaded so far
		public Dictionary<string, Asset> DestAssetDictionary { get; private set; }

		public bool IsErrorOccurred { get; private set; }

		// called after each asset
		public Action<ResourceLoader> OnUpdateLoadingAssets { get; set; }

		// the assets of the start-up preload request: many, so each gets a longer timeout
		public bool RequestIsPreloadAssetRequest { get; set; }

		public void Load(Dictionary<string, Asset> assets, Action<ResourceLoader> completion)
		{
			// Copied so later changes to the caller's dictionary cannot disturb the foreach in
			// LoadAssets.
			this.SrcAssetDictionary = (assets != null) ? new Dictionary<string, Asset>(assets) : new Dictionary<string, Asset>();
			this.DestAssetDictionary = new Dictionary<string, Asset>();
			this.IsErrorOccurred = false;
			GKCoroutineHost.Run(LoadAssets(completion));
		}

		public void Load(Asset asset, Action<ResourceLoader> completion)
		{
			var assets = new Dictionary<string, Asset>();
			if (asset != null)
			{
				// Keyed by Code, else Path, else an empty string; a null asset gives an empty
				// request and completion runs with no error.
				assets.Add(asset.Code ?? asset.Path ?? string.Empty, asset);
			}
			Load(assets, completion);
		}

		private IEnumerator LoadAssets(Action<ResourceLoader> completion)
		{
			foreach (var pair in this.SrcAssetDictionary)
			{
				var asset = pair.Value;
				// Assets already loaded skip loading and go straight to the loaded check below.
				if (asset != null && !asset.IsLoaded && asset.IsAssetBundle())
				{
					var client = new AssetBundleClient(asset);
					ServerConnection.Begin(client);
					yield return client.Load(this.RequestIsPreloadAssetRequest ? PreloadAssetBundleTimeoutSeconds : AssetBundleTimeoutSeconds);
					ServerConnection.End(client);

					// aborted (the application restarts): stop without calling back
					if (!client.StatusCode.HasValue)
					{
						yield break;
					}
					if (client.AssetBundle != null)
					{
						asset.LoadAssetBundleObjects(client.AssetBundle);
					}
				}
				else if (asset != null && !asset.IsLoaded && !string.IsNullOrEmpty(asset.Path))
				{
					// Audio is loaded typed as AudioClip; anything else loads untyped.
					var obj = asset.IsAudio ? Resources.Load<AudioClip>(asset.Path) : Resources.Load(asset.Path);
					if (obj != null)
					{
						asset.SetMainAsset(obj);
					}
				}

				// A null asset or one still unloaded counts as a failure and is logged by URL,
				// path or key.
				if (asset != null && asset.IsLoaded)
				{
					this.DestAssetDictionary[pair.Key] = asset;
				}
				else
				{
					LogUtil.DebugLog(string.Format("Loading asset failed : {0}", (asset != null) ? (asset.URL ?? asset.Path) : pair.Key));
					this.IsErrorOccurred = true;
				}

				if (this.OnUpdateLoadingAssets != null)
				{
					this.OnUpdateLoadingAssets(this);
				}
				// The break comes after the callback so progress observers also see the failing
				// asset.
				if (this.IsErrorOccurred)
				{
					break;
				}
			}

			if (completion != null)
			{
				completion(this);
			}
		}
	}
}
