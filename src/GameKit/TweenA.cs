/*
 * Uween float tween whose value is the alpha of a UIRect on the same GameObject, looked up on
 * every read and write; with no UIRect it uses its own field, which starts at 1.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// NGUIのUIRect(ウィジェット/パネル)のアルファをUweenで変化させるトゥイーン
	/// TweenA.Add(go, duration, alpha).From(..).EaseXxx().Then(..) のように使う
	/// </summary>
	public class TweenA : Uween.TweenVec1
	{
		// UIRectを持たないオブジェクト用の値
		private float ownAlpha = 1f;

		public static TweenA Add(GameObject g, float duration, float to)
		{
			return Add<TweenA>(g, duration, to);
		}

		public override float value
		{
			get
			{
				var rect = GetComponent<UIRect>();
				return rect != null ? rect.alpha : ownAlpha;
			}
			set
			{
				ownAlpha = value;
				var rect = GetComponent<UIRect>();
				if (rect != null)
				{
					rect.alpha = value;
				}
			}
		}
	}
}
