/*
 * Builds the data for a character's voice screen. This covers the character, the user's room,
 * costume, background, BGM, voices with the user's voice records, and filtering tag maps. The
 * background time type comes from the room's setting when the background lists that id as a sub
 * type; otherwise it is the background's default. Tag groups and tags are combined through
 * FilteringUtil. Each voice is paired with its UserVoice record, and its asset code is queued in
 * LazyAssetCodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class CharacterVoiceTopResponse : ServerResponse
{
	/// <summary>
	/// Public field filled in AfterInitialize, with each Voice in Voices as a key. The value is
	/// Find's default when no UserVoice has that voice's Id.
	/// </summary>
	public Dictionary<Voice, UserVoice> UserVoiceMap;

	#region Property

	/// <summary>キャラクター </summary>
	public Character Character { get; private set; }

	/// <summary>ユーザーのキャラクタールーム </summary>
	public UserCharacterRoom UserCharacterRoom { get; private set; }

	/// <summary>キャラクター原画 </summary>
	public Costume Costume { get; private set; }

	/// <summary>背景 </summary>
	public Background Background { get; private set; }


	/// <summary>背景時間帯区分 </summary>
	public Background.TimeType BackgroundTimeType { get; private set; }

	/// <summary>BGM </summary>
	public Bgm Bgm { get; private set; }

	/// <summary>キャラクターのボイス </summary>
	public List<Voice> Voices { get; private set; }

	/// <summary>キャラクターのユーザーボイス </summary>
	public List<UserVoice> UserVoices { get; private set; }

	/// <summary>キャラクターのページネーション情報 </summary>
	public Pagination VoicePagination { get; private set; }


	/// <summary>フィルタリングテキストタググループマップ </summary>
	public Dictionary<int, FilteringTextTagGroup> FilteringTextTagGroupMap { get; private set; }

	/// <summary>フィルタリングテキストタグマップ </summary>
	public Dictionary<int, FilteringTextTag> FilteringTextTagMap { get; private set; }

	/// <summary>フィルタリングテキストタグマップ </summary>
	public Dictionary<int, Dictionary<int, FilteringTextTag>> FilteringTextTagsMap { get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		// キャラクター
		this.Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);

		// ユーザーのキャラクタールーム
		this.UserCharacterRoom = dictionary.ConvertToEntity<UserCharacterRoom> (ValueKey.CharacterRoom);

		// キャラクター原画
		this.Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);

		//　背景
		this.Background = dictionary.ConvertToEntity<Background> (ValueKey.Background);
		// Example: a default type D with SubTimeTypeIds {2, 3} and a room id of 3 gives time type
		// 3, while a room id of 5 keeps D. Background and UserCharacterRoom are dereferenced here,
		// so both must have been read.
		this.BackgroundTimeType = this.Background.DefaultTimeType;
		if (this.Background.SubTimeTypeIds.Contains (this.UserCharacterRoom.BackgroundTimeTypeId))
		{
			// The cast turns the room's id into a TimeType. The Contains check above only tests
			// membership in SubTimeTypeIds, not whether the enum defines that value.
			this.BackgroundTimeType = (Background.TimeType)this.UserCharacterRoom.BackgroundTimeTypeId;
		}
		//　BGM
		this.Bgm = dictionary.ConvertToEntity<Bgm> (ValueKey.Bgm);

		//　ボイス
		this.Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);
		this.UserVoices = dictionary.ConvertToEntityList<UserVoice> (ValueKey.UserVoices);
		this.VoicePagination = dictionary.ConvertToEntity<Pagination> (ValueKey.VoicePagination);

		// フィルタリングテキストタググループ・フィルタリングテキストタグ
		this.FilteringTextTagGroupMap = FilteringUtil.FilteringTextTagGroupMap(dictionary.ConvertToEntityList<FilteringTextTagGroup>(ValueKey.FilteringTextTagGroups));
		this.FilteringTextTagMap = FilteringUtil.FilteringTextTagMap (dictionary.ConvertToEntityList<FilteringTextTag>(ValueKey.FilteringTextTags));
		// Combines the two maps built above, so these three calls must keep this order.
		this.FilteringTextTagsMap = FilteringUtil.FilteringTextTagsMap(this.FilteringTextTagGroupMap, this.FilteringTextTagMap);

		this.UserVoiceMap = new Dictionary<Voice, UserVoice>();
		var assetCodes = new List<string>();
		// Find takes the first UserVoice whose VoiceId matches, and Add throws if the same Voice
		// object appears twice in Voices. Asset codes are added per voice with no empty or
		// duplicate check.
		this.Voices.ForEach (_voice => {
			var userVoice = this.UserVoices.Find (_userVoice => _userVoice.VoiceId == _voice.Id);
			this.UserVoiceMap.Add(_voice, userVoice);
			assetCodes.Add (_voice.VoiceAssetCode);
		});
		// Asset codes are added in the same order as Voices.
		LazyAssetCodes = assetCodes;
	}

	#region ValueKey

	class ValueKey{
		public static readonly string Character						= "character";
		public static readonly string CharacterRoom					= "character_room";
		public static readonly string Costume						= "costume";
		public static readonly string Background					= "background";
		public static readonly string Bgm							= "bgm";
		public static readonly string Voices						= "voices";
		public static readonly string UserVoices					= "user_voices";
		public static readonly string VoicePagination				= "voice_pagination";

		public static readonly string FilteringTextTagGroups		= "filtering_text_tag_groups";
		public static readonly string FilteringTextTags				= "filtering_text_tags";
	}

	#endregion
}
