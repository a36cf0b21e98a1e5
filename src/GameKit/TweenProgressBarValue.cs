/*
 * Uween float tween driving a UIProgressBar on the same GameObject, looked up on each access, with
 * a private field as the value when none is present.
 */
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// NGUIのUIProgressBar(UISliderを含む)の値を変化させるトゥイーン
	/// </summary>
	public class TweenProgressBarValue : Uween.TweenVec1
	{
		private float ownValue;

		public static TweenProgressBarValue Add(GameObject g, float duration, float to)
		{
			return Add<TweenProgressBarValue>(g, duration, to);
		}

		/// <summary>
		/// 変化が終わった(または止められた)かどうか
		/// </summary>
		public bool IsComplete
		{
			// Read from the component's enabled flag, so anything else that disables this tween
			// also makes it report complete.
			get { return !enabled; }
		}

		public override float value
		{
			get
			{
				var progressBar = GetComponent<UIProgressBar>();
				return progressBar != null ? progressBar.value : ownValue;
			}
			set
			{
				ownValue = value;
				var progressBar = GetComponent<UIProgressBar>();
				if (progressBar != null)
				{
					progressBar.value = value;
				}
			}
		}
	}
}
