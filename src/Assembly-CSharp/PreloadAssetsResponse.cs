/*
 * Reads the reply that comes before asset preloading: the title texture and voice asset codes, an
 * in-review flag, the preload assets version and the user's preferences. After the fields are
 * read, each entry in the base class's AssetDictionary is marked as used in Unity's cache.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameKit;

public class PreloadAssetsResponse : ServerResponse
{
	public string TitleTextureAssetCode { get; private set; }
	public string TitleVoiceAssetCode { get; private set; }
	public bool InReview { get; private set; }
    public int PreloadAssetsVersion { get; protected set; }
	public UserPreference UserPreference { get; private set; }
	
	protected override void AfterInitialize(IDictionary dictionary)
	{
		TitleTextureAssetCode = dictionary.Value<string>(ValueKey.TitleTextureAssetCode);
		TitleVoiceAssetCode = dictionary.Value<string>(ValueKey.TitleVoiceAssetCode);
		InReview = dictionary.Value<bool>(ValueKey.InReview);
        PreloadAssetsVersion = dictionary.Value<int>(ValueKey.PreloadAssetsVersion);
		UserPreference = dictionary.ConvertToEntity<UserPreference>(ValueKey.UserPreference);
		
		//ゲーム内で使われるのでマーキングしておく
		MarkAssetsAsUsed();
	}
	
	/// <summary>
	/// Each value in AssetDictionary supplies a URL and a Version, which are passed as the pair to
	/// Unity's Caching.MarkAsUsed so the cached copy for that URL and version counts as recently
	/// used. It runs after the fields are read, as the last step of AfterInitialize.
	/// </summary>
	private void MarkAssetsAsUsed() {
		foreach (var item in this.AssetDictionary) {
			Caching.MarkAsUsed(item.Value.URL, item.Value.Version);
		}
	}

	class ValueKey
	{
		public static readonly string TitleTextureAssetCode = "title_texture_asset_code";
		public static readonly string TitleVoiceAssetCode = "title_voice_asset_code";
		public static readonly string InReview = "in_review";
        public static readonly string PreloadAssetsVersion = "preload_assets_version";
		public static readonly string UserPreference = "user_preference";
	}
}
