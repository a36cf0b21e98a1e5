/*
 * Reveals a string on a UILabel one visible character per interval. Initialize stores the text,
 * callbacks and interval and clears the label, and StartText begins the reveal. Each Update
 * advances by elapsed time, skipping NGUI markup tags so they appear whole, and passes the shown
 * prefix to onUpdate. showAll jumps to the end, and Complete calls onComplete once per run.
 */
using System;
using UnityEngine;

/// <summary>
/// ラベルに文章を一文字ずつ表示する (ストーリーのメッセージ送り)
/// NGUI の装飾タグ ([ff0000] や [-] など) は一文字として数えず、まとめて出す
/// </summary>
[RequireComponent(typeof(UILabel))]
public class CaptionLabelFunction : MonoBehaviour
{
	private UILabel label;
	private string text = string.Empty;
	private Action onStart;
	private Action<string> onUpdate;
	private Action onComplete;
	private float interval;

	/// <summary>
	/// The number of text characters shown so far, including tag characters; it ranges from 0 to
	/// text.Length.
	/// </summary>
	private int shownLength;
	private float elapsed;
	private bool isCaptioning;

	/// <param name="text">表示する文章</param>
	/// <param name="onStart">表示を始めた時</param>
	/// <param name="onUpdate">一文字進むごと (表示中の文章)</param>
	/// <param name="onComplete">全部表示した時</param>
	/// <param name="interval">一文字の間隔 (秒)</param>
	public void Initialize(string text, Action onStart, Action<string> onUpdate, Action onComplete, float interval)
	{
		label = GetComponent<UILabel>();
		this.text = text ?? string.Empty;
		this.onStart = onStart;
		this.onUpdate = onUpdate;
		this.onComplete = onComplete;
		this.interval = interval;
		shownLength = 0;
		elapsed = 0f;
		isCaptioning = false;
		// The label is emptied here, so no earlier text shows before StartText.
		SetLabelText(string.Empty);
	}

	/// <summary>
	/// 一文字ずつの表示を始める
	/// </summary>
	public void StartText()
	{
		shownLength = 0;
		elapsed = 0f;
		isCaptioning = true;
		if (onStart != null)
		{
			onStart();
		}
		// An interval of zero or less shows the whole text at once instead of waiting for Update.
		if (interval <= 0f)
		{
			showAll();
		}
	}

	public bool IsCaptioning()
	{
		return isCaptioning;
	}

	/// <summary>
	/// 残りを一度に表示して終える
	/// </summary>
	public void showAll()
	{
		// Does nothing unless a reveal is running, so calling it again after completion has no
		// effect.
		if (!isCaptioning)
		{
			return;
		}
		shownLength = text.Length;
		Show();
		Complete();
	}

	void Update()
	{
		if (!isCaptioning)
		{
			return;
		}
		elapsed += Time.deltaTime;
		bool advanced = false;
		// Several characters can appear in one frame when the frame lasts longer than the
		// interval. For example, an interval of 0.05 s with a 0.12 s frame advances two characters
		// and carries 0.02 s over.
		while (elapsed >= interval && shownLength < text.Length)
		{
			elapsed -= interval;
			shownLength = NextLength(shownLength);
			advanced = true;
		}
		if (advanced)
		{
			Show();
		}
		// Empty text completes on the first Update after StartText, without calling onUpdate.
		if (shownLength >= text.Length)
		{
			Complete();
		}
	}

	// 一文字進めた長さ (続く装飾タグも含める)
	private int NextLength(int length)
	{
		// Tags on both sides of the character are included. For example, in "[ff0000]A[-]B" one
		// step from 0 goes to 12, covering the color tag, A and the closing tag.
		length = SkipTags(length);
		if (length < text.Length)
		{
			length++;
		}
		return SkipTags(length);
	}

	private int SkipTags(int index)
	{
		while (index < text.Length && text[index] == '[')
		{
			int close = text.IndexOf(']', index);
			// A '[' with no closing bracket, or with a body that is not a known tag, is shown as a
			// normal character.
			if (close < 0 || !IsTag(text.Substring(index + 1, close - index - 1)))
			{
				break;
			}
			index = close + 1;
		}
		return index;
	}

	private static bool IsTag(string body)
	{
		if (body == "-" || body == "b" || body == "/b" || body == "i" || body == "/i" || body == "u" || body == "/u"
			|| body == "s" || body == "/s" || body == "sub" || body == "/sub" || body == "sup" || body == "/sup" || body == "/url")
		{
			return true;
		}
		if (body.StartsWith("url="))
		{
			return true;
		}
		// A body of six or eight hex digits is taken as an RGB or RGBA color tag.
		if (body.Length == 6 || body.Length == 8)
		{
			foreach (var c in body)
			{
				if (!Uri.IsHexDigit(c))
				{
					return false;
				}
			}
			return true;
		}
		return false;
	}

	private void Show()
	{
		// Min keeps the Substring length within the text.
		var shown = text.Substring(0, Mathf.Min(shownLength, text.Length));
		SetLabelText(shown);
		if (onUpdate != null)
		{
			onUpdate(shown);
		}
	}

	private void SetLabelText(string value)
	{
		if (label == null)
		{
			label = GetComponent<UILabel>();
		}
		if (label != null)
		{
			label.text = value;
		}
	}

	private void Complete()
	{
		// Because of this guard, onComplete runs once per reveal, even though both showAll and
		// Update call this method.
		if (!isCaptioning)
		{
			return;
		}
		isCaptioning = false;
		if (onComplete != null)
		{
			onComplete();
		}
	}
}
