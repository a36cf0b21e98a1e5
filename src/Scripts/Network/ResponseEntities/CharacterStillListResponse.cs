/*
 * Parses one character's still list. The result holds the character, its stills, an unlock flag
 * per still id and the story linked to each still. AfterInitialize converts the string-keyed
 * unlock map to int keys and counts the unlocked entries. It then pairs each still with the first
 * story whose Id equals the still's StoryId. Last, it gathers the distinct non-empty thumbnail,
 * full-size and background asset codes of all stills into the inherited LazyAssetCodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CharacterStillListResponse : ServerResponse
{
	#region Property

	/// <summary> キャラクター </summary>
	public Character Character { get; private set; }

	/// <summary> スチル </summary>
	public List<Still> Stills { get; private set; }

	/// <summary>
	/// Holds only stills whose StoryId matched a story in the response, so a lookup for any other
	/// still id misses.
	/// </summary>
	public Dictionary<int, Story> StillIdStoryMap { get; private set; }

	public Dictionary<int, bool> StillIdUnlockedMap { get; private set; }

	/// <summary> 解放済みのスチル数 </summary>
	public int UnlockedCount { get; private set; }

	#endregion


	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
		this.Stills = dictionary.ConvertToEntityList<Still> (ValueKey.Stills);
		// Keys arrive as strings. int.Parse below throws on a key that is not an integer, and Add
		// throws if two keys parse to the same number, such as "1" and "01".
		var stillIdUnlockedIdMap = dictionary.Dictionary<bool> (ValueKey.StillIdUnlockedMap);
		// Counts only true flags: for {"1":true, "2":false, "3":true} UnlockedCount ends at 2.
		UnlockedCount = 0;
		StillIdUnlockedMap = new Dictionary<int, bool> ();
		foreach (var item in stillIdUnlockedIdMap)
		{
			StillIdUnlockedMap.Add (int.Parse (item.Key), item.Value); 
			if (item.Value)
			{
				UnlockedCount++;
			}
		}
		var stories = dictionary.ConvertToEntityList<Story> (ValueKey.Stories);
		StillIdStoryMap = new Dictionary<int, Story> ();
		// The nested scan makes stills × stories comparisons. The break keeps only the first
		// matching story, and Add throws if two stills share an Id.
		foreach (var still in this.Stills)
		{
			foreach (var story in stories)
			{
				if (still.StoryId == story.Id)
				{
					StillIdStoryMap.Add (still.Id ,story);
					break;
				}
			}
		}

		// The Contains checks keep each code once in first-seen order, even when several stills or
		// several slots of one still share it.
		var assetCodes = new List<string>();
		foreach (var still in this.Stills)
		{
			//　サムネイル
			var thumbnailAssetCode = still.AssetCodeMap.AssetCode (Still.AssetCodeKey.Thumbnail);
			if (!string.IsNullOrEmpty(thumbnailAssetCode) && !assetCodes.Contains (thumbnailAssetCode)) {
				assetCodes.Add (thumbnailAssetCode);
			}
			// フルサイズ
			var fullSizeAssetCode = still.AssetCodeMap.AssetCode (Still.AssetCodeKey.FullSize);
			if (!string.IsNullOrEmpty(fullSizeAssetCode) && !assetCodes.Contains (fullSizeAssetCode)) {
				assetCodes.Add (fullSizeAssetCode);
			}
			// 背景画像
			var backgroundAssetCode = still.AssetCodeMap.AssetCode (Still.AssetCodeKey.Background);
			if (!string.IsNullOrEmpty(backgroundAssetCode) && !assetCodes.Contains (backgroundAssetCode)) {
				assetCodes.Add (backgroundAssetCode);
			}
		}
		LazyAssetCodes = assetCodes;
	}

	#region ValueKey

	class ValueKey{
		public static readonly string Character						= "character";
		public static readonly string Stills						= "stills";
		public static readonly string Stories						= "stories";
		public static readonly string StillIdUnlockedMap			= "still_id_unlocked_map";
	}

	#endregion
}
