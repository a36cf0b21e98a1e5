/*
 * Parses the my page reply: unread and present counts, campaigns, the current and optional second
 * character with their costumes and voices, the room background and BGM, login bonuses, birthdays
 * and missions. It also derives three things. The first is the background time type, from the
 * background and the player's room. The second is the list of voice asset codes passed to the base
 * class's LazyAssetCodes. The third is a RoomCharacterHelper.Settings bundle for each character
 * shown. Reads in AfterInitialize are ordered so that the room is read before the background block
 * and the voices are read before they are filtered.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using GameKit;

public class MyPageResponse : ServerResponse
{
	public bool IncludeUnreadInfo { get; private set; }
	public int PresentsCount { get; private set; }
	public List<Campaign> Campaigns { get; private set; }
	public int PickupCampaignId { get; private set; }
	public DateTime CampaignListLastOpenedAt { get; private set; }
	public Costume CurrentCostume { get; private set; }
	public Character CurrentCharacter { get; private set; }
	public UserCharacterRoom CurrentUserCharacterRoom { get; private set; }
	public Character SecondCharacter { get; private set; }
	public Costume SecondCharacterCostume { get; private set; }
	public List<Voice> SecondCharacterVoices { get; private set; }
	/// <summary>
	/// Background, Bgm, UnlockedStory, GreetingAvailable and UserRookieMission have public setters,
	/// so other code may replace them after parsing. BackgroundTimeType is not recomputed when
	/// Background changes.
	/// </summary>
	public Background Background { get; set; }
	public Background.TimeType BackgroundTimeType { get; private set; }
	public Bgm Bgm { get; set; }
	public Story UnlockedStory { get; set; }
	public bool GreetingAvailable { get; set; }
	public string GreetingButtonAssetCode { get; private set; }
	public UserLoginBonus UserLoginBonus { get; private set; }
	public LoginAttentionOneDay LoginAttentionOneDay { get; private set; }
	public DailyLoginBonus DailyLoginBonus { get; private set; }
	public List<CharacterBirthday> CharacterBirthdays { get; private set; }
	public UserRookieMission UserRookieMission { get; set; }
	public List<Voice> Voices { get; private set; }
	public List<int> FinishedManagementIds { get; private set; }
	public string ScreenEffectKey { get; private set; }
	public RoomCharacterHelper.Settings FirstCharacterSettings { get; private set; }
	public RoomCharacterHelper.Settings SecondCharacterSettings { get; private set; }
	public int PreloadAssetsVersion { get; protected set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		IncludeUnreadInfo = dictionary.Value<bool>(ValueKey.IncludeUnreadInfo);
		PresentsCount = dictionary.Value<int>(ValueKey.PresentsCount);
		Campaigns = dictionary.ConvertToEntityList<Campaign>(ValueKey.Campaigns);
		PickupCampaignId = dictionary.Value<int>(ValueKey.PickupCampaignId);
		CampaignListLastOpenedAt = dictionary.Value<DateTime>(ValueKey.CampaignListLastOpenedAt);
		CurrentCharacter = dictionary.ConvertToEntity<Character>(ValueKey.CurrentCharacter);
		// The room must be read before the background block below, because its
		// BackgroundTimeTypeId decides the time type.
		CurrentUserCharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom>(ValueKey.CurrentCharacterRoom);
		CurrentCostume = dictionary.ConvertToEntity<Costume>(ValueKey.CurrentCostume);
		SecondCharacter = dictionary.ConvertToEntity<Character>(ValueKey.SecondCharacter);
		SecondCharacterCostume = dictionary.ConvertToEntity<Costume>(ValueKey.SecondCharacterCostume);
		SecondCharacterVoices = dictionary.ConvertToEntityList<Voice>(ValueKey.SecondCharacterVoices);
		Background = dictionary.ConvertToEntity<Background>(ValueKey.Background);
		// When there is no background, BackgroundTimeType keeps the default value of the enum.
		if (Background != null)
		{
			// The room's time type is used only if the background lists it in SubTimeTypeIds.
			// Otherwise the background's DefaultTimeType stays. For example, with a room id of 2
			// and SubTimeTypeIds {2, 3} the result is (TimeType)2, while a room id of 5 keeps the
			// default.
			BackgroundTimeType = Background.DefaultTimeType;
			if (CurrentUserCharacterRoom != null && Background.SubTimeTypeIds.Contains(CurrentUserCharacterRoom.BackgroundTimeTypeId) == true)
				BackgroundTimeType = (Background.TimeType)CurrentUserCharacterRoom.BackgroundTimeTypeId;
		}
		Bgm = dictionary.ConvertToEntity<Bgm>(ValueKey.Bgm);
		UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
		GreetingAvailable = dictionary.Value<bool>(ValueKey.GreetingAvailable);
		GreetingButtonAssetCode = dictionary.Value<string>(ValueKey.GreetingButtonAssetCode);
		UserLoginBonus = dictionary.ConvertToEntity<UserLoginBonus>(ValueKey.UserLoginBonus);
		LoginAttentionOneDay = dictionary.ConvertToEntity<LoginAttentionOneDay>(ValueKey.LoginAttentionOneDay);
		DailyLoginBonus = dictionary.ConvertToEntity<DailyLoginBonus>(ValueKey.DailyLoginBonus);
		CharacterBirthdays = dictionary.ConvertToEntityList<CharacterBirthday>(ValueKey.CharacterBirthdays);
		UserRookieMission = dictionary.ConvertToEntity<UserRookieMission>(ValueKey.UserRookieMission);
		Voices = dictionary.ConvertToEntityList<Voice>(ValueKey.Voices);
		// Every voice goes into the lazy list except the one whose asset code equals the current
		// character's VoiceAssetCodeDailyLoginBonus. For example, codes a, b and c with bonus code
		// b give a and c.
		var _voiceAssets = new List<string>();
		// This runs ForEach on Voices and reads CurrentCharacter, so both are dereferenced here.
		Voices.ForEach(_voice =>
		{
			if (CurrentCharacter.VoiceAssetCodeDailyLoginBonus != _voice.AssetCode)
			{
				_voiceAssets.Add(_voice.AssetCode);
			}
		});
		// The lazy list holds only voice codes from the first character's Voices.
		// SecondCharacterVoices are not added.
		LazyAssetCodes = _voiceAssets;
		FinishedManagementIds = dictionary.List<int>(ValueKey.FinishedManagementIds);
		ScreenEffectKey = dictionary.Value<string>(ValueKey.ScreenEffectKey);
        PreloadAssetsVersion = dictionary.Value<int>(ValueKey.PreloadAssetsVersion);
		
		// The first character's settings are always built from the current character, costume and
		// full Voices list, including the login bonus voice left out of LazyAssetCodes.
		FirstCharacterSettings = new RoomCharacterHelper.Settings();
		FirstCharacterSettings.Character = CurrentCharacter;
		FirstCharacterSettings.Costume = CurrentCostume;
		FirstCharacterSettings.Voices = Voices;
		
		// Without a second character, SecondCharacterSettings stays null, so callers can use it as
		// the test for a two-character room.
		if (SecondCharacter != null)
		{
			SecondCharacterSettings = new RoomCharacterHelper.Settings();
			SecondCharacterSettings.Character = SecondCharacter;
			SecondCharacterSettings.Costume = SecondCharacterCostume;
			SecondCharacterSettings.Voices = SecondCharacterVoices;
		}
	}

	/// <summary>
	/// The keys read from the reply. "current_character_room" fills CurrentUserCharacterRoom.
	/// </summary>
	class ValueKey
	{
		public static readonly string IncludeUnreadInfo = "include_unread_info";
		public static readonly string PresentsCount = "presents_count";
		public static readonly string Campaigns = "campaigns";
		public static readonly string PickupCampaignId = "pickup_campaign_id";
		public static readonly string CampaignListLastOpenedAt = "campaign_list_last_opened_at";
		public static readonly string CurrentCostume = "current_costume";
		public static readonly string CurrentCharacter = "current_character";
		public static readonly string CurrentCharacterRoom = "current_character_room";
		public static readonly string SecondCharacter = "second_character";
		public static readonly string SecondCharacterCostume = "second_character_costume";
		public static readonly string SecondCharacterVoices = "second_character_voices";
		public static readonly string Background = "background";
		public static readonly string Bgm = "bgm";
		public static readonly string UnlockedStory = "unlocked_story";
		public static readonly string GreetingAvailable = "greeting_available";
		public static readonly string GreetingButtonAssetCode = "greeting_button_asset_code";
		public static readonly string UserLoginBonus = "user_login_bonus";
		public static readonly string LoginAttentionOneDay = "login_attention_one_day";
		public static readonly string DailyLoginBonus = "daily_login_bonus";
		public static readonly string CharacterBirthdays = "character_birthdays";
		public static readonly string UserRookieMission = "user_rookie_mission";
		public static readonly string Voices = "voices";
		public static readonly string FinishedManagementIds = "finished_management_ids";
		public static readonly string ScreenEffectKey = "screen_effect_key";
        public static readonly string PreloadAssetsVersion = "preload_assets_version";
	}
}
