/*
 * Holds the outcome of a fortune draw in a collaboration event. It carries the event and the
 * user's record, the previous result's voice, animation and character image, and the new result's
 * voice, animation and image. AfterInitialize copies each entry as read and derives nothing.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CollaboEventFortuneDrawResponse : ServerResponse {
	#region Property

	public CollaboEvent CollaboEvent{ get; private set; }

	public CollaboEventUser CollaboEventUser{ get; private set; }

	/// <summary> 前回のボイス </summary>
	public Voice PreviousResultVoice{ get; private set; }

	/// <summary> 前回に表現するアニメーション名 </summary>
	public string PreviousResultAnimationName { get; private set; }

	/// <summary> 抽選で結果となったボイス </summary>
	public Voice ResultVoice { get; private set; }

	/// <summary> 結果として表現するアニメーション名 </summary>
	public string ResultAnimationName { get; private set; }

	/// <summary> 結果に表示するキャラ画像 AssetCode </summary>
	public string ResultImageAssetCode { get; private set; }

	/// <summary> 戻す前のキャラ画像アセットコード。ない場合はnull。 </summary>
	public string PreviousResultCharacterImageAssetCode{ get; private set; }

	#endregion

	protected override void AfterInitialize (IDictionary dictionary)
	{
		this.CollaboEvent = dictionary.ConvertToEntity<CollaboEvent>(ValueKey.CollaboEvent);
		this.CollaboEventUser = dictionary.ConvertToEntity<CollaboEventUser>(ValueKey.CollaboEventUser);
		// Previous-result fields describe the state being replaced, and result fields describe the
		// new draw. They come from distinct keys and are not compared here.
		this.PreviousResultVoice = dictionary.ConvertToEntity<Voice> (ValueKey.PreviousResultVoice);
		this.PreviousResultAnimationName = dictionary.Value<string> (ValueKey.PreviousResultAnimationName);
		this.ResultVoice = dictionary.ConvertToEntity<Voice> (ValueKey.ResultVoice);
		this.ResultAnimationName = dictionary.Value<string> (ValueKey.ResultAnimationName);
		this.ResultImageAssetCode = dictionary.Value<string> (ValueKey.ResultImageAssetCode);
		// Read as a plain string; no fallback to the new result image is applied.
		this.PreviousResultCharacterImageAssetCode = dictionary.Value<string> (ValueKey.PreviousResultCharacterImageAssetCode);
	}

	#region ValueKey

	class ValueKey{
		public static readonly string CollaboEvent			= "collabo_event";
		public static readonly string CollaboEventUser		= "collabo_event_user";
		public static readonly string PreviousResultVoice	= "previous_result_voice";
		public static readonly string PreviousResultAnimationName = "previous_result_animation_name";
		public static readonly string ResultVoice			= "result_voice";
		public static readonly string ResultAnimationName 	= "result_animation_name";
		public static readonly string ResultImageAssetCode	= "result_image_asset_code";
		/// <summary>
		/// Key names must match the response's field names.
		/// </summary>
		public static readonly string PreviousResultCharacterImageAssetCode = "previous_result_character_image_asset_code";
	}

	#endregion
}
