/*
 * Builds a name-to-component lookup of SpriteStudio root prefabs and serves lookups by name. The
 * map is filled in one of two ways: by loading every GameObject under a Resources folder, or by
 * scanning the objects an Asset has already loaded. One of the Initialize overloads must run
 * before GetRootPrefab; until then the map is null, and lookups log an error and return null.
 * AnimationPathes lists relative folder strings of the form that the path overload combines with
 * the base folder.
 */
using System.IO;
using UnityEngine;

namespace GameKit
{
	[System.Serializable]
	public class SsAnimationAsset
	{
        public static class AnimationPathes
        {
            public static readonly string DrefesEvent = "drefes/animation_drefes_event";
            public static readonly string DrefesLeague = "drefes/animation_drefes_league";

            public static readonly string DrefesAppear = "quest/animation_drefes_appear";
            public static readonly string ProduceUI = "quest/animation_produce_ui";

            public static readonly string LoadingMini = "common/animation_loading_mini";
            public static readonly string LiveSpeaker = "common/animation_live_speaker";
            public static readonly string Tap = "common/animation_tap";
            public static readonly string TapGuide = "common/animation_tapguide";

            public static readonly string RoadEffect = "road/animation_road_effect";
          
            public static readonly string Encore = "live_extra_game/animation_encore";
        }

        /// <summary>
        /// Root folder under Resources; Initialize(string) joins it with the local path and a
        /// Prefab subfolder.
        /// </summary>
        static readonly string AnimationPathBase = "SpriteStudio";
        
        /// <summary>
        /// Keyed by the root component's object name; stays null until an Initialize overload runs,
        /// and GetRootPrefab checks for that.
        /// </summary>
        System.Collections.Generic.Dictionary<string, Script_SpriteStudio_Root> rootPrefabMap;
		
		public SsAnimationAsset ()
		{
		}

        public void Initialize (string localAnimationPath)
        {
            // Example: the local path "common/animation_tap" loads from SpriteStudio,
            // common/animation_tap, Prefab, joined with the platform directory separator.
            var path = Path.Combine (SsAnimationAsset.AnimationPathBase, 
			           Path.Combine(localAnimationPath, "Prefab"));
            // Each call replaces the map, so a second Initialize discards the earlier entries.
            rootPrefabMap = new System.Collections.Generic.Dictionary<string, Script_SpriteStudio_Root> ();
            foreach (var pObject in Resources.LoadAll<GameObject> (path)) {
                var root = pObject.GetComponent<Script_SpriteStudio_Root> ();
                // Dictionary.Add throws ArgumentException if two loaded prefabs have roots with
                // the same name.
                rootPrefabMap.Add (root.name, root);
            }
        }

        public void Initialize (Asset asset)
        {
            rootPrefabMap = new System.Collections.Generic.Dictionary<string, Script_SpriteStudio_Root> ();
            foreach (var pObject in asset.LoadedObjects) {
                // Exact type check: only GameObject entries are considered, and those without a
                // root component are skipped.
                if (pObject.GetType() == typeof(GameObject)) {
                    var root = (pObject as GameObject).GetComponent<Script_SpriteStudio_Root> ();
                    if (root != null) {
                        // Duplicate root names throw here as well.
                        rootPrefabMap.Add (root.name, root);
                    }
                }
            }
        }
		
        public Script_SpriteStudio_Root GetRootPrefab (string name)
        {
            // Null or empty names return null before the initialization check, so they never log
            // an error.
            if (string.IsNullOrEmpty(name)) {
                return null;
            }
            if (rootPrefabMap == null) {
                LogUtil.LogError ("Not initialized yet. Call Initialize at first.");
                return null;
            }
            Script_SpriteStudio_Root prefab = null;
            // TryGetValue leaves prefab null on a miss, so an unknown name returns null without
            // logging.
            rootPrefabMap.TryGetValue (name, out prefab);
            return prefab;
        }
	}
}
