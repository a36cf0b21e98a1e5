/*
 * Holds five asset-code strings for the quest result screen, each copied by Value<string> from its
 * snake_case key in AfterInitialize. No entities or numbers are parsed, and the private setters
 * keep the values fixed afterwards.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaQuestResultAssetsResponse : ServerResponse
{
	public string BgmAssetCode { get; private set; }
	public string LeftSsAssetCode { get; private set; }
	public string RightSsAssetCode { get; private set; }
	public string AnimationAssetCode { get; private set; }
	public string BackgroundAnimationAssetCode { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		this.LeftSsAssetCode = dictionary.Value<string>(ValueKey.LeftSsAssetCode);
		this.RightSsAssetCode = dictionary.Value<string>(ValueKey.RightSsAssetCode);
		// The plain animation code and the background animation code come from separate keys, and
		// the training start response reads the same background_animation_asset_code key.
		this.AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
		this.BackgroundAnimationAssetCode = dictionary.Value<string>(ValueKey.BackgroundAnimationAssetCode);
	}

	private class ValueKey
	{
		public static readonly string BgmAssetCode = "bgm_asset_code";
		public static readonly string LeftSsAssetCode = "left_ss_asset_code";
		public static readonly string RightSsAssetCode = "right_ss_asset_code";
		public static readonly string AnimationAssetCode = "animation_asset_code";
		public static readonly string BackgroundAnimationAssetCode = "background_animation_asset_code";
	}
}
