/*
 * Holds the data for a fortune-draw detail screen in a collaboration event. It carries the event
 * and the user's record, the target character and costume, and an animation asset code. It also
 * carries a list of voices, whether a draw is allowed, the voice and image currently assigned to
 * the user, and the opening effect's voice, animation and sound. AfterInitialize copies each entry
 * straight from the response with no derived values.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CollaboEventFortuneDetailResponse : ServerResponse {
	#region Property

	public CollaboEvent CollaboEvent{ get; private set; }

	public CollaboEventUser CollaboEventUser{ get; private set; }

	/// <summary> 対象キャラクター </summary>
	public Character Character { get; private set; }

	/// <summary> 対象キャラ原画 </summary>
	public Costume Costume{ get; private set; }

	/// <summary> 対象キャラおみくじエフェクトアセットコード </summary>
	public string AnimationAssetCode{ get; private set; }

	/// <summary> 対象キャラ障害特になし返却用ボイス</summary>
	public List<Voice> Voices { get; private set; }

	/// <summary> おみくじが引けるかどうか </summary>
	public bool Drawable{ get; private set; }

	/// <summary> 現在ユーザーアサインされている障害ボイス。ない場合はnull。 </summary>
	public Voice CurrentVoice { get; private set; }

	/// <summary> 現在ユーザーアサインされている障害画像アセットコード。ない場合はnull。 </summary>
	public string CurrentImageAssetCode{ get; private set; }

	/// <summary> 開始時演出ボイス </summary>
	public Voice OpeningVoice{ get; private set; }

	/// <summary> 開始時演出おみくじエフェクトアニメーション </summary>
	public string OpeningAnimationName { get; private set; }

	/// <summary> 開始時演出おみくじエフェクトSE </summary>
	public string OpeningFortuneSeAssetCode { get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		this.Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
		this.Costume = dictionary.ConvertToEntity<Costume> (ValueKey.Costume);
		this.AnimationAssetCode = dictionary.Value<string> (ValueKey.AnimationAssetCode);
		// The voice list is read separately from CurrentVoice and OpeningVoice; nothing here links
		// them.
		this.Voices = dictionary.ConvertToEntityList<Voice> (ValueKey.Voices);
		// Drawable is taken as sent and is not checked against the user's record.
		this.Drawable = dictionary.Value<bool> (ValueKey.Drawable);
		// The current voice and current image are read from separate keys, so code using them
		// should check each one on its own.
		this.CurrentVoice = dictionary.ConvertToEntity<Voice> (ValueKey.CurrentVoice);
		this.CurrentImageAssetCode = dictionary.Value<string> (ValueKey.CurrentImageAssetCode);
		this.OpeningVoice = dictionary.ConvertToEntity<Voice> (ValueKey.OpeningVoice);
		this.OpeningAnimationName = dictionary.Value<string> (ValueKey.OpeningAnimationName);
		this.OpeningFortuneSeAssetCode = dictionary.Value<string> (ValueKey.OpeningFortuneSeAssetCode);
	}

	#region ValueKey

	class ValueKey{

		public static readonly string CollaboEvent			= "collabo_event";
		public static readonly string CollaboEventUser		= "collabo_event_user";
		public static readonly string Character				= "character";
		public static readonly string Costume				= "costume";
		public static readonly string AnimationAssetCode	= "animation_asset_code";
		public static readonly string Voices				= "voices";
		public static readonly string Drawable				= "drawable";
		public static readonly string CurrentVoice			= "current_voice";
		public static readonly string CurrentImageAssetCode = "current_image_asset_code";
		public static readonly string OpeningVoice			= "opening_voice";
		public static readonly string OpeningAnimationName	= "opening_animation_name";
		/// <summary>
		/// Key names must match the response's field names.
		/// </summary>
		public static readonly string OpeningFortuneSeAssetCode = "opening_fortune_se_asset_code";
	}

	#endregion
}
