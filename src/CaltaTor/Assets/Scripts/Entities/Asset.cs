/*
 * Describes one loadable asset by code, path, version and CRC, and holds its Unity objects once
 * they are loaded. Initialize and ToDictionary use the same five payload keys, and Clone copies
 * only those five fields, never the loaded objects. Objects arrive either from an AssetBundle
 * through LoadAssetBundleObjects or directly through SetMainAsset. LazyLoad starts a
 * ResourceLoader on this asset when nothing is loaded yet, and it queues every caller until that
 * load finishes. ReleaseObjects drops the loaded objects and unloads them, but it leaves alone
 * audio that is still playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using GameKit;

public class Asset : IEntity, ICloneable
{
	public Asset() {}
	
	public Asset(string path)
	{
		Path = path;
	}
		
	class ValueKey
	{
		public static readonly string Code = "asset_code";
		public static readonly string Path = "path";
		public static readonly string Version = "version";
		public static readonly string CRC = "crc";
		public static readonly string Preload = "preload";
	}

	static class AssetCodePrefix
	{
		public static readonly string BGM = "bgm_";
		public static readonly string SE = "se_";
		public static readonly string Voice = "vo_";
		public static readonly string BgmIcon = "bgm_icon";
	}

	public string Code { get; set; }
	public string Path { get; set; }
	public int Version { get; set; }
	public string CRC { get; set; }

	public bool Preload { get; set; }
	public object MainAsset { get; set; }
	public List<UnityEngine.Object> LoadedObjects { get; set; }

	/// <summary>
	/// Pending LazyLoad callbacks. The list exists only while a lazy load is in progress, and
	/// IsInLazyLoadingProcess tests exactly that.
	/// </summary>
	private List<Action> onCompleteLazyLoad;

	/// <summary>
	/// Only asset bundles have a URL, made by joining the configured bundle base URL with Path. Any
	/// other asset returns null, and that null is also what the lazy-load failure log prints.
	/// </summary>
	public string URL {
		get {
			if (IsAssetBundle ()) {
				return UrlUtil.Combine (AppConfig.AssetBundleBaseURL, Path);
			}
			return null;
		}
	}

	/// <summary>
	/// Loaded means LoadedObjects is non-null, even when the list is empty, as after loading a
	/// bundle that held no assets.
	/// </summary>
	public bool IsLoaded {
		get {
			if (LoadedObjects != null) {
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Asks Unity's cache whether this URL is stored at this Version. An asset that is not a bundle
	/// always reports false.
	/// </summary>
	public bool IsCached {
		get {
			if (IsAssetBundle ()) {
				return Caching.IsVersionCached (URL, Version);
			}
			return false;
		}
	}

	public bool IsAudio {
		get {
			if (string.IsNullOrEmpty (Code)) {
				return false;
			}
			// Codes starting with bgm_ count as audio unless they start with bgm_icon. So "bgm_01"
			// is audio, but "bgm_icon_01" is not.
			if (Code.StartsWith (AssetCodePrefix.BGM) && !Code.StartsWith(AssetCodePrefix.BgmIcon)) {
				return true;
			}
			if (Code.StartsWith (AssetCodePrefix.SE)) {
				return true;
			}
			if (Code.StartsWith (AssetCodePrefix.Voice)) {
				return true;
			}
			return false;
		}
	}

	public void Initialize (IDictionary dictionary)
	{
		Code = dictionary.Value<string> (ValueKey.Code);
		Path = dictionary.Value<string> (ValueKey.Path);
		Version = dictionary.Value<int> (ValueKey.Version);
		CRC = dictionary.Value<string> (ValueKey.CRC);
		Preload = dictionary.Value<bool> (ValueKey.Preload);
	}

	public object Clone ()
	{
		return new Asset () {
			Path = Path,
			Code = Code,
			CRC = CRC,
			Version = Version,
			Preload = Preload
		};
	}

	//
	// Retrieve Objects From AssetBundle
	//
	public void LoadAssetBundleObjects(AssetBundle assetBundle) {
		LoadedObjects = new List<UnityEngine.Object>();
		
		foreach (var obj in assetBundle.LoadAllAssets()) {
			LoadedObjects.Add(obj);
		}
		// The first loaded object becomes MainAsset. An empty bundle leaves MainAsset null, yet
		// IsLoaded still becomes true.
		MainAsset = (LoadedObjects.Count > 0) ? (LoadedObjects[0]) : null;
							
		// Unload(false) frees the bundle itself but keeps the objects just loaded, which
		// LoadedObjects still references.
		assetBundle.Unload (false);
	}

	//
	// Manually Set MainAsset
	//
	public void SetMainAsset(UnityEngine.Object obj) {
		LoadedObjects = new List<UnityEngine.Object> () { obj };
		MainAsset = obj;
	}
	
	//
	// Get MainAsset
	//
	public T GetMainAsset<T>() where T : UnityEngine.Object {
		if (MainAsset == null) {
			return null;
		} else {
			// This is a direct cast, so a MainAsset of another type throws InvalidCastException.
			// TryGetMainAsset uses "as" instead and returns false.
			return (T)MainAsset;
		}
	}
	
	public static bool TryGetMainAsset<T>(Asset asset, out T mainAsset) where T : UnityEngine.Object
	{
		if (asset == null || asset.MainAsset == null) {
			mainAsset = null;
			return false;
		}
		mainAsset = asset.MainAsset as T;
		return mainAsset != null;
	}
	
	//
	// Get Object
	//
	public T GetObject<T>(string name) where T : UnityEngine.Object {
		if (LoadedObjects == null) {
			return null;
		}
		foreach(var obj in LoadedObjects) {
			// Returns the first object that is of type T and whose name matches exactly, with case
			// counting.
			if(obj is T && obj.name.Equals(name)) {
				return obj as T;
			}
		}
		return null;
	}

	//
	// On-Demand Load To Memory
	//
	public void LazyLoad(Action completion)
	{
		// The first caller registers its callback and starts the work. Callers that arrive while
		// the list exists only add their callback, so one load serves them all.
		if (!IsInLazyLoadingProcess ()) {
			AddLazyLoadCompletion (completion);
			if (!IsLoaded) {
				var loader = new ResourceLoader ();
				loader.Load (this, (_loader) => {
					// A load error is only logged. FinishLazyLoad still runs, so no queued
					// callback is left waiting.
					if (_loader.IsErrorOccurred) {
						LogUtil.DebugLog (string.Format ("Lazy Load failed : {0}", URL));
					}
					FinishLazyLoad ();
				});
			} else {
				// When the asset is already loaded, the callbacks run synchronously before
				// LazyLoad returns.
				FinishLazyLoad ();
			}
		} else {
			AddLazyLoadCompletion (completion);
		}
	}

	private bool IsInLazyLoadingProcess ()
	{
		return (onCompleteLazyLoad != null);
	}

	private void AddLazyLoadCompletion (Action completion)
	{
		if (onCompleteLazyLoad == null) {
			onCompleteLazyLoad = new List<Action> ();
		}
		onCompleteLazyLoad.Add (completion);
	}

	private void FinishLazyLoad ()
	{
		// a completion may ask for this asset again: its completion joins the list and runs in turn
		for (int i = 0; i < onCompleteLazyLoad.Count; i++) {
			if(onCompleteLazyLoad[i] != null) {
				onCompleteLazyLoad[i] ();
			}
		}

		// Clearing the list ends the in-progress state, so the next LazyLoad starts afresh.
		onCompleteLazyLoad = null;
	}

	public void LazyGetMainAsset<T>(System.Action<T> callback) where T : UnityEngine.Object
	{
		LazyLoad(() => {
			callback(GetMainAsset<T>());
		});
	}
	
	public void LazyGetObject<T>(string name, System.Action<T> callback) where T : UnityEngine.Object
	{
		LazyLoad(() => {
			callback(GetObject<T>(name));
		});
	}
	
	//
	// Whether Object Exists
	//
	public bool HasObject(string name) {
		bool result = false;
		if (LoadedObjects == null) {
			return result;
		}
		// Checks every object, matching by name only and ignoring type, unlike GetObject.
		foreach(var o in LoadedObjects) {
			if(o.name.Equals(name)) {	
				result = true;
			}
		}
		return result;
	}
		
	//
    // Whether Is An Asset Bundle
    //			
	public bool IsAssetBundle()
	{
		// A bundle is recognised by a non-null Path together with a non-empty CRC. An asset with a
		// Path but no CRC is not a bundle and has no URL.
		return Path != null && !string.IsNullOrEmpty (CRC);
	}

    //
    // Release Objects
    //
    public void ReleaseObjects()
	{
		//
		// Main Asset is null
		// Not loaded into memory
		//
		if (MainAsset == null) {
			return;
		}

		//
		// Do Not Clear Playing Audio
		//
		if (IsAudio) {
			// When AudioPlayService reports this Code as playing, every object is kept.
			if (Service<AudioPlayService>.SharedInstance.IsPlaying (Code, true)) {
				return;
			}
		}

        //
        // Backup
        //
        var objs = new List<UnityEngine.Object>(LoadedObjects);
        // The objects are copied before the fields are cleared so they can still be unloaded.
        // MainAsset is added even though it is usually also in LoadedObjects.
        objs.Add((UnityEngine.Object)MainAsset);

        //
        // Clear Cache
        //
        MainAsset = null;
        LoadedObjects = null;
        
        //
        // Release Objects
        //
        foreach (var obj in objs)
        {
			// GameObjects and Transforms are skipped, because Resources.UnloadAsset works only on
			// assets, not on scene objects or components.
			if (((UnityEngine.Object)obj).GetType() != typeof(GameObject)
				&& ((UnityEngine.Object)obj).GetType() != typeof(Transform))
			{
                Resources.UnloadAsset((UnityEngine.Object)obj);
            }
        }
	}

	public Dictionary<string, object> ToDictionary ()
	{
		return new Dictionary<string, object> () {
			{ ValueKey.Code, Code },
			{ ValueKey.Path, Path },
			{ ValueKey.Version, Version },
			{ ValueKey.CRC, CRC },
			{ ValueKey.Preload, Preload }
		};
	}
}
