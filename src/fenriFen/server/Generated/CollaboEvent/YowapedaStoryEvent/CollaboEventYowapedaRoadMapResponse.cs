/*
 * Gathers everything the road map screen is built from into one object. AfterInitialize turns
 * nested objects into CollaboEvent, CollaboEventUser, YowapedaRoadMapPoint and
 * MiniCharacterMotionSetting entities and arrays of objects into entity lists. It reads arrays of
 * plain values as List<int> and List<string>, and scalars as ints and strings. The properties fall
 * into groups for map progress, the partner character, live stage characters and infos, badge and
 * training data, and the header, background, BGM and left and right Ss assets. Private setters
 * mean each value is set once here and is only read afterwards.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaRoadMapResponse : ServerResponse
{
	public CollaboEvent CollaboEvent { get; private set; }
	public CollaboEventUser CollaboEventUser { get; private set; }
	public List<YowapedaRoadMapPoint> RoadMapPoints { get; private set; }
	/// <summary>
	/// CharacterPosition has the same YowapedaRoadMapPoint type as the entries in RoadMapPoints,
	/// but it is converted from its own character_position object.
	/// </summary>
	public YowapedaRoadMapPoint CharacterPosition { get; private set; }
	public int CurrentAreaNumber { get; private set; }
	public int CyclingDistance { get; private set; }
	/// <summary>
	/// CyclingDistance and NextBonusDistance arrive as separate ints, and any remaining distance to
	/// the next bonus is left for the caller to work out.
	/// </summary>
	public int NextBonusDistance { get; private set; }
	public int PartnerCharacterId { get; private set; }
	/// <summary>
	/// Read with List&lt;int&gt; rather than ConvertToEntityList because its elements are plain
	/// numbers, not objects.
	/// </summary>
	public List<int> RejectPartnerCharacterIds { get; private set; }
	public List<CharacterForList> LiveStageCharacters { get; private set; }
	public List<YowapedaLiveStageInfo> LiveStageInfos { get; private set; }
	public string DistanceBonusBadgeText { get; private set; }
	public string TrainingBadgeText { get; private set; }
	public int TrainingItemCount { get; private set; }
	/// <summary>
	/// Likewise read with List&lt;string&gt;, for a flat array of strings.
	/// </summary>
	public List<string> TrainingRuleAssetCodes { get; private set; }
	public string TrainingRuleUrl { get; private set; }
	public string HeaderTitle { get; private set; }
	public string BackgroundAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }
	public string LeftSsAssetCode { get; private set; }
	public string RightSsAssetCode { get; private set; }
	/// <summary>
	/// Holds a single MiniCharacterMotionSetting, unlike the list that the live stage response
	/// carries.
	/// </summary>
	public MiniCharacterMotionSetting MotionSetting { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.RoadMapPoints = dictionary.ConvertToEntityList<YowapedaRoadMapPoint>(ValueKey.RoadMapPoints);
		this.CharacterPosition = dictionary.ConvertToEntity<YowapedaRoadMapPoint>(ValueKey.CharacterPosition);
		this.CurrentAreaNumber = dictionary.Value<int>(ValueKey.CurrentAreaNumber);
		this.CyclingDistance = dictionary.Value<int>(ValueKey.CyclingDistance);
		this.NextBonusDistance = dictionary.Value<int>(ValueKey.NextBonusDistance);
		this.PartnerCharacterId = dictionary.Value<int>(ValueKey.PartnerCharacterId);
		this.RejectPartnerCharacterIds = dictionary.List<int>(ValueKey.RejectPartnerCharacterIds);
		this.LiveStageCharacters = dictionary.ConvertToEntityList<CharacterForList>(ValueKey.LiveStageCharacters);
		this.LiveStageInfos = dictionary.ConvertToEntityList<YowapedaLiveStageInfo>(ValueKey.LiveStageInfos);
		this.DistanceBonusBadgeText = dictionary.Value<string>(ValueKey.DistanceBonusBadgeText);
		this.TrainingBadgeText = dictionary.Value<string>(ValueKey.TrainingBadgeText);
		this.TrainingItemCount = dictionary.Value<int>(ValueKey.TrainingItemCount);
		this.TrainingRuleAssetCodes = dictionary.List<string>(ValueKey.TrainingRuleAssetCodes);
		this.TrainingRuleUrl = dictionary.Value<string>(ValueKey.TrainingRuleUrl);
		this.HeaderTitle = dictionary.Value<string>(ValueKey.HeaderTitle);
		this.BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		this.LeftSsAssetCode = dictionary.Value<string>(ValueKey.LeftSsAssetCode);
		// MotionSetting is read before RightSsAssetCode, out of declaration order, but each read
		// names its own key and none uses another's result.
		this.MotionSetting = dictionary.ConvertToEntity<MiniCharacterMotionSetting>(ValueKey.MotionSetting);
		this.RightSsAssetCode = dictionary.Value<string>(ValueKey.RightSsAssetCode);
	}

	/// <summary>
	/// There are 22 wire keys here, one for each of the 22 properties, and each property is read
	/// under the key of the same name.
	/// </summary>
	private class ValueKey
	{
		public static readonly string CollaboEvent = "collabo_event";
		public static readonly string CollaboEventUser = "collabo_event_user";
		public static readonly string RoadMapPoints = "road_map_points";
		public static readonly string CharacterPosition = "character_position";
		public static readonly string CurrentAreaNumber = "current_area_number";
		public static readonly string CyclingDistance = "cycling_distance";
		public static readonly string NextBonusDistance = "next_bonus_distance";
		public static readonly string PartnerCharacterId = "partner_character_id";
		public static readonly string RejectPartnerCharacterIds = "reject_partner_character_ids";
		public static readonly string LiveStageCharacters = "live_stage_characters";
		public static readonly string LiveStageInfos = "live_stage_infos";
		public static readonly string DistanceBonusBadgeText = "distance_bonus_badge_text";
		public static readonly string TrainingBadgeText = "training_badge_text";
		public static readonly string TrainingItemCount = "training_item_count";
		public static readonly string TrainingRuleAssetCodes = "training_rule_asset_codes";
		public static readonly string TrainingRuleUrl = "training_rule_url";
		public static readonly string HeaderTitle = "header_title";
		public static readonly string BackgroundAssetCode = "background_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
		public static readonly string LeftSsAssetCode = "left_ss_asset_code";
		public static readonly string RightSsAssetCode = "right_ss_asset_code";
		public static readonly string MotionSetting = "motion_setting";
	}
}
