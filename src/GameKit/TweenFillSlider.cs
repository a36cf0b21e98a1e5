/*
 * Uween float tween driving the value of a UISlider on the same GameObject, looked up on each
 * access; without a slider the value lives in a private field that starts at 0.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// ゲージ(UISlider)の塗りの割合を変化させるトゥイーン
	/// </summary>
	public class TweenFillSlider : Uween.TweenVec1
	{
		private float ownValue;

		public static TweenFillSlider Add(GameObject g, float duration, float to)
		{
			return Add<TweenFillSlider>(g, duration, to);
		}

		public override float value
		{
			get
			{
				var slider = GetComponent<UISlider>();
				return slider != null ? slider.value : ownValue;
			}
			set
			{
				ownValue = value;
				var slider = GetComponent<UISlider>();
				if (slider != null)
				{
					slider.value = value;
				}
			}
		}
	}
}
