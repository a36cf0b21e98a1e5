/*
 * Extends the birthday entity with a product count, an animation asset code, back and front
 * animation names, and a mini character motion type and number. All are read in AfterInitialize
 * after the base fields. Their setters are private, so only initialization changes them.
 */
using System.Collections;
using GameKit;

public class UserCharacterBirthday : UserCharacterBirthdayBase
{
	/// <summary>
	/// Protected rather than private, so derived classes can read the same keys.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string TotalProductCount = "total_product_count";

		public static readonly string AnimationAssetCode = "animation_asset_code";

		public static readonly string BackAnimationName = "back_animation_name";

		public static readonly string FrontAnimationName = "front_animation_name";

		public static readonly string SsMotionType = "ss_motion_type";

		public static readonly string SsMotionNumber = "ss_motion_number";
	}

	public int TotalProductCount { get; private set; }

	public string AnimationAssetCode { get; private set; }

	public string BackAnimationName { get; private set; }

	public string FrontAnimationName { get; private set; }

	public MiniCharacterView.MotionType SsMotionType { get; private set; }

	public int SsMotionNumber { get; private set; }

	protected override void AfterInitialize(IDictionary dictionary)
	{
		TotalProductCount = dictionary.Value<int>(ValueKey.TotalProductCount);
		AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
		BackAnimationName = dictionary.Value<string>(ValueKey.BackAnimationName);
		FrontAnimationName = dictionary.Value<string>(ValueKey.FrontAnimationName);
		// The value is read straight into MiniCharacterView.MotionType through the generic Value
		// call, with no range check here.
		SsMotionType = dictionary.Value<MiniCharacterView.MotionType>(ValueKey.SsMotionType);
		SsMotionNumber = dictionary.Value<int>(ValueKey.SsMotionNumber);
	}
}
