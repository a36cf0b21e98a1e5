/*
 * Maps the event top screen response onto typed properties. AfterInitialize converts the
 * CollaboEvent and CollaboEventUser objects and a list of CollaboEventMission entities. It reads
 * three ids as ints and the button texture codes, BGM code, mission list text and three badge
 * texts as strings. Every setter is private, so the values are fixed once parsing ends.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CollaboEventYowapedaTopResponse : ServerResponse
{
	public CollaboEvent CollaboEvent { get; private set; }
	public List<CollaboEventMission> CollaboEventMissions { get; private set; }
	public CollaboEventUser CollaboEventUser { get; private set; }
	/// <summary>
	/// These three ids are read with Value&lt;int&gt;, and no entity is built for them here.
	/// </summary>
	public int GachaId { get; private set; }
	public int QuestCategoryId { get; private set; }
	public int LoginBonusId { get; private set; }
	/// <summary>
	/// The three button textures are asset-code strings, one each for the mission, gacha and road
	/// map buttons.
	/// </summary>
	public string MissionButtonTextureAssetCode { get; private set; }
	public string GachaButtonTextureAssetCode { get; private set; }
	public string RoadMapButtonTextureAssetCode { get; private set; }
	public string BgmAssetCode { get; private set; }
	/// <summary>
	/// The mission list title and message are separate strings, sent alongside the
	/// CollaboEventMissions list.
	/// </summary>
	public string MissionListTitle { get; private set; }
	public string MissionListMessage { get; private set; }
	public string GachaBadgeText { get; private set; }
	public string RoadMapBadgeText { get; private set; }
	public string QuestMapBadgeText { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventMissions = dictionary.ConvertToEntityList<CollaboEventMission>(ValueKey.CollaboEventMissions);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.GachaId = dictionary.Value<int>(ValueKey.GachaId);
		this.QuestCategoryId = dictionary.Value<int>(ValueKey.QuestCategoryId);
		this.LoginBonusId = dictionary.Value<int>(ValueKey.LoginBonusId);
		this.MissionButtonTextureAssetCode = dictionary.Value<string>(ValueKey.MissionButtonTextureAssetCode);
		this.GachaButtonTextureAssetCode = dictionary.Value<string>(ValueKey.GachaButtonTextureAssetCode);
		this.RoadMapButtonTextureAssetCode = dictionary.Value<string>(ValueKey.RoadMapButtonTextureAssetCode);
		this.BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
		this.MissionListTitle = dictionary.Value<string>(ValueKey.MissionListTitle);
		this.MissionListMessage = dictionary.Value<string>(ValueKey.MissionListMessage);
		this.GachaBadgeText = dictionary.Value<string>(ValueKey.GachaBadgeText);
		this.RoadMapBadgeText = dictionary.Value<string>(ValueKey.RoadMapBadgeText);
		// QuestMapBadgeText is filled from the key quest_badge_text, which ValueKey holds as
		// QuestBadgeText, so the property name and the key name differ.
		this.QuestMapBadgeText = dictionary.Value<string>(ValueKey.QuestBadgeText);
	}

	/// <summary>
	/// Keys are matched by exact string, and each property pairs with the ValueKey field of the
	/// same name except QuestMapBadgeText.
	/// </summary>
	private class ValueKey
	{
		public static readonly string CollaboEvent = "collabo_event";
		public static readonly string CollaboEventMissions = "collabo_event_missions";
		public static readonly string CollaboEventUser = "collabo_event_user";
		public static readonly string GachaId = "gacha_id";
		public static readonly string QuestCategoryId = "quest_category_id";
		public static readonly string LoginBonusId = "login_bonus_id";
		public static readonly string MissionButtonTextureAssetCode = "mission_button_texture_asset_code";
		public static readonly string GachaButtonTextureAssetCode = "gacha_button_texture_asset_code";
		public static readonly string RoadMapButtonTextureAssetCode = "road_map_button_texture_asset_code";
		public static readonly string BgmAssetCode = "bgm_asset_code";
		public static readonly string MissionListTitle = "mission_list_title";
		public static readonly string MissionListMessage = "mission_list_message";
		public static readonly string GachaBadgeText = "gacha_badge_text";
		public static readonly string RoadMapBadgeText = "road_map_badge_text";
		public static readonly string QuestBadgeText = "quest_badge_text";
	}
}
