/*
 * Carries the setup for starting a training game, all copied in AfterInitialize from the keys in
 * ValueKey. These are the BGM asset code, the left and right Ss asset codes, the opening, finish
 * and background animation asset codes, and two cadence thresholds. With private setters, the
 * values stay fixed after parsing.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaTrainingGameStartResponse : ServerResponse
{
	public string BgmAssetCode { get; private set; }
	public string LeftSsAssetCode { get; private set; }
	public string RightSsAssetCode { get; private set; }
	/// <summary>
	/// Only the thresholds for levels 2 and 3 are sent, as ints, and this class does not check that
	/// the level 2 value is below the level 3 value.
	/// </summary>
	public int CadenceLevel2Threshold { get; private set; }
	public int CadenceLevel3Threshold { get; private set; }
	public string OpeningAnimationAssetCode { get; private set; }
	public string FinishAnimationAssetCode { get; private set; }
	/// <summary>
	/// The key background_animation_asset_code is the same one the quest result response reads.
	/// </summary>
	public string BackgroundAnimationAssetCode { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		this.LeftSsAssetCode = dictionary.Value<string>(ValueKey.LeftSsAssetCode);
		this.RightSsAssetCode = dictionary.Value<string>(ValueKey.RightSsAssetCode);
		this.CadenceLevel2Threshold = dictionary.Value<int>(ValueKey.CadenceLevel2Threshold);
		this.CadenceLevel3Threshold = dictionary.Value<int>(ValueKey.CadenceLevel3Threshold);
		this.OpeningAnimationAssetCode = dictionary.Value<string>(ValueKey.OpeningAnimationAssetCode);
		this.FinishAnimationAssetCode = dictionary.Value<string>(ValueKey.FinishAnimationAssetCode);
		this.BackgroundAnimationAssetCode = dictionary.Value<string>(ValueKey.BackgroundAnimationAssetCode);
	}

	private class ValueKey
	{
		public static readonly string BgmAssetCode = "bgm_asset_code";
		public static readonly string LeftSsAssetCode = "left_ss_asset_code";
		public static readonly string RightSsAssetCode = "right_ss_asset_code";
		public static readonly string CadenceLevel2Threshold = "cadence_level_2_threshold";
		public static readonly string CadenceLevel3Threshold = "cadence_level_3_threshold";
		public static readonly string OpeningAnimationAssetCode = "opening_animation_asset_code";
		public static readonly string FinishAnimationAssetCode = "finish_animation_asset_code";
		public static readonly string BackgroundAnimationAssetCode = "background_animation_asset_code";
	}
}
