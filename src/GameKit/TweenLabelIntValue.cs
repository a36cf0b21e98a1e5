/*
 * Counts a UILabel's number up or down, writing each rounded value through a format string. The
 * current value is cached after the first read or write; before that it is parsed from the label
 * text, so a tween with no From starts at the number shown.
 */
using System.Text;
using UnityEngine;

namespace GameKit
{
	/// <summary>
	/// UILabelの数値をカウントアップ/ダウンさせるトゥイーン
	/// WithFormat で表示書式(string.Format の {0} に値が入る)を指定できる
	/// </summary>
	public class TweenLabelIntValue : TweenIntValue
	{
		private string format = "{0}";
		private int? current;

		public static TweenLabelIntValue Add(GameObject g, float duration, int to)
		{
			var tween = Add<TweenLabelIntValue>(g, duration, to);
			tween.format = "{0}";
			return tween;
		}

		public TweenLabelIntValue WithFormat(string format)
		{
			// Null or empty falls back to "{0}"; a value already shown is redrawn at once in the
			// new format.
			this.format = string.IsNullOrEmpty(format) ? "{0}" : format;
			if (current.HasValue)
			{
				Apply(current.Value);
			}
			return this;
		}

		public override int value
		{
			get
			{
				if (!current.HasValue)
				{
					current = ParseLabel();
				}
				return current.Value;
			}
			set
			{
				current = value;
				Apply(value);
			}
		}

		private void Apply(int number)
		{
			var label = GetComponent<UILabel>();
			if (label != null)
			{
				label.text = string.Format(format, number);
			}
		}

		// From が指定されていない場合はラベルに表示中の数字から始める
		private int ParseLabel()
		{
			var label = GetComponent<UILabel>();
			if (label == null || string.IsNullOrEmpty(label.text))
			{
				return 0;
			}
			var digits = new StringBuilder();
			foreach (char c in label.text)
			{
				// A minus sign is kept only before any digit; commas inside the number are skipped
				// and any other character after digits ends it. Example: "Score: 1,234 pts" gives
				// 1234; text without digits, a lone "-" or a value out of int range gives 0.
				if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
				{
					digits.Append(c);
				}
				else if (digits.Length > 0 && c != ',')
				{
					break;
				}
			}
			int number;
			return int.TryParse(digits.ToString(), out number) ? number : 0;
		}
	}
}
