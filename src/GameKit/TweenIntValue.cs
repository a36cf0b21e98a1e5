/*
 * Adapts Uween's float value to an int in two layers: the base rounds each written float with
 * Mathf.RoundToInt and passes it through IntValue, which TweenIntValue routes to its own abstract
 * int value hiding the float one. Halves round to even, so 2.5 gives 2 and 3.5 gives 4.
 */
using System;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// 整数値を変化させるトゥイーンの内部の土台
	/// Uweenの実数値(TweenVec1)を整数に丸めて TweenIntValue.value に渡す
	/// </summary>
	public abstract class TweenIntValueBase : Uween.TweenVec1
	{
		public sealed override float value
		{
			get { return IntValue; }
			set { IntValue = Mathf.RoundToInt(value); }
		}

		protected abstract int IntValue { get; set; }
	}

	/// <summary>
	/// 整数値を変化させるトゥイーン
	/// サブクラスが value(int) を実装し、変化した値を表示に反映する
	/// </summary>
	public abstract class TweenIntValue : TweenIntValueBase
	{
		public static T Add<T>(GameObject g, float duration, int to) where T : TweenIntValue
		{
			return Uween.TweenVec1.Add<T>(g, duration, (float)to);
		}

		public new abstract int value { get; set; }

		protected sealed override int IntValue
		{
			get { return value; }
			set { this.value = value; }
		}
	}
}
