/*
 * Carries the assets for a live stage scene: background and BGM asset codes, the left and right Ss
 * asset codes, and a list of MiniCharacterMotionSetting entities, all read once in AfterInitialize
 * under the keys in ValueKey.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaLiveStageResponse : ServerResponse
{
	public string BackgroundAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }
	public string LeftSsAssetCode { get; private set; }
	public string RightSsAssetCode { get; private set; }
	public List<MiniCharacterMotionSetting> MotionSettings { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		this.LeftSsAssetCode = dictionary.Value<string>(ValueKey.LeftSsAssetCode);
		this.RightSsAssetCode = dictionary.Value<string>(ValueKey.RightSsAssetCode);
		// The road map response holds a single motion_setting object, while this one converts a
		// motion_settings array into a list.
		this.MotionSettings = dictionary.ConvertToEntityList<MiniCharacterMotionSetting>(ValueKey.MotionSettings);
	}

	private class ValueKey
	{
		public static readonly string BackgroundAssetCode = "background_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
		public static readonly string LeftSsAssetCode = "left_ss_asset_code";
		public static readonly string RightSsAssetCode = "right_ss_asset_code";
		public static readonly string MotionSettings = "motion_settings";
	}
}
