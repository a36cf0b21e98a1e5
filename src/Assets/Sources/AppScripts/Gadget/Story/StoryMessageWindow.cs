/*
 * Shows one story message. It picks the window style, fills the place and speaker plates, styles
 * the default message label and hands the text to the caption component that the style chose.
 * SetWindowStyle runs first because it decides which label's CaptionLabelFunction later receives
 * the text, or none for the None style. StartText, IsCaptioning and ShowAll then drive that same
 * component, so they act on whatever Initialize last picked. Font, size, style, alignment and
 * colour always go to the default label, whatever style is chosen.
 */
using UnityEngine;
using System;
using GameKit;

/* ストーリーメッセージウィンドウ */
public class StoryMessageWindow : MonoBehaviour
{
	/* ストーリーメッセージウィンドウ */

	[SerializeField]
	private UILabel speakerLabel;

	[SerializeField]
	private UISprite speakerSprite;

	[SerializeField]
	private UILabel placeLabel;

	[SerializeField]
	private UISprite placeSprite;

	[SerializeField]
	private GameObject defaultBackgroundObject;

	[SerializeField]
	private UILabel defaultMessageLabel;

	[SerializeField]
	private GameObject systemWindowBackgroundObject;

	[SerializeField]
	private UILabel systemWindowMessageLabel;

	/// <summary>
	/// Set only by SetWindowStyle. It is null after the None style, and then Initialize skips the
	/// text and IsCaptioning reports false.
	/// </summary>
	private CaptionLabelFunction captionLabelFunction; // テキスト表示

	public Action<StoryMessage> OnStart;

	public void Initialize(StoryMessage storyMessage, Action startBlock, Action<string> updateBlock, Action completeBlock, float interval = 0.1f)
	{
		SetWindowStyle(storyMessage.WindowType);

		if (storyMessage != null)
		{
			// Hidden first so a previous message's place plate does not linger when this one has
			// no place; the label text itself is left as it was.
			UIUtil.TrySetActive(placeSprite, false);

			if (!string.IsNullOrEmpty(storyMessage.Place))
			{
				UIUtil.TrySetActive(placeSprite, true);
				UIUtil.TrySetText(placeLabel, storyMessage.Place);
			}

			if (string.IsNullOrEmpty(storyMessage.Speaker))
			{
				UIUtil.TrySetActive(speakerSprite, false);
			}
			else
			{
				UIUtil.TrySetActive(speakerSprite, true);
				UIUtil.TrySetText(speakerLabel, storyMessage.Speaker);
			}
		}
		

		SetFont(storyMessage.Font);
		SetFontSize(storyMessage.TextSizeInt);
		SetFontStyle(storyMessage.Style);
		SetAlignment(storyMessage.Align);
		// Runs after SetFontSize because the outline distance depends on the font size just set.
		SetTextColor(storyMessage.TextColorBody, storyMessage.TextColorOutline);

		if (captionLabelFunction != null)
		{
			captionLabelFunction.Initialize(storyMessage.Text, startBlock, updateBlock, completeBlock, interval);
		}

		if (OnStart != null)
		{
			OnStart(storyMessage);
		}
	}

	public void StartText()
	{
		// Assumes Initialize chose a style that left a caption component; after the None style
		// this field is null.
		captionLabelFunction.StartText();
	}

	public bool IsCaptioning()
	{
		return captionLabelFunction != null && captionLabelFunction.IsCaptioning();
	}

	public void ShowAll()
	{
		if (captionLabelFunction != null)
		{
			captionLabelFunction.showAll();
		}
	}

	/// <summary>
	/// テキストにフォントを設定
	/// </summary>
	/// <param name="font">フォントリソース</param>
	private void SetFont(Font font)
	{
		defaultMessageLabel.trueTypeFont = font;
	}

	/// <summary>
	/// テキストにフォントサイズを設定
	/// </summary>
	/// <param name="textSize">テキストサイズ</param>
	private void SetFontSize(int textSize)
	{
		defaultMessageLabel.fontSize = textSize;
	}

	/// <summary>
	/// テキストにフォントの種類を設定
	/// </summary>
	/// <param name="style">フォントスタイル</param>
	private void SetFontStyle(FontStyle style)
	{
		defaultMessageLabel.fontStyle = style;
	}

	/// <summary>
	/// テキストにの配置を設定
	/// </summary>
	private void SetAlignment(NGUIText.Alignment align)
	{
		defaultMessageLabel.alignment = align;
	}

	/// <summary>
	/// ウィンドウスタイルを指定し、見た目とスクリプトを変更
	/// </summary>
	/// <param name="windowType">ウィンドウスタイル</param>
	private void SetWindowStyle(string windowType)
	{
		// デフォルトスタイル
		if (defaultBackgroundObject != null)
		{
			// None hides the default window and drops the caption component. An empty type shows
			// the window and uses its label. Any other type hides it and keeps whatever component
			// was set before, unless the System branch below replaces it.
			if (windowType == StoryMessage.WindowTypeString.None)
			{
				defaultBackgroundObject.gameObject.SetActive(false);
				captionLabelFunction = null;
			}
			else if (string.IsNullOrEmpty(windowType))
			{
				defaultBackgroundObject.gameObject.SetActive(true);
				captionLabelFunction = defaultMessageLabel.gameObject.GetComponent<CaptionLabelFunction>();
			}
			else
			{
				defaultBackgroundObject.gameObject.SetActive(false);
			}
		}

		//システムウィンドウ
		if (systemWindowBackgroundObject != null)
		{
			// Checked after the default branch, so for the System type the system label's caption
			// component is the one kept.
			if (windowType == StoryMessage.WindowTypeString.System)
			{
				systemWindowBackgroundObject.gameObject.SetActive(true);
				captionLabelFunction = systemWindowMessageLabel.gameObject.GetComponent<CaptionLabelFunction>();
			}
			else
			{
				systemWindowBackgroundObject.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// テキストの色を設定
	/// </summary>
	/// <param name="textColorBody">本体の色</param>
	/// <param name="textColorOutline">縁取りの色</param>
	void SetTextColor(Color textColorBody, Color? textColorOutline)
	{
		defaultMessageLabel.color = textColorBody;
		if (textColorOutline != null)
		{
			defaultMessageLabel.effectStyle = UILabel.Effect.Outline8;
			defaultMessageLabel.effectColor = (Color)textColorOutline;
			// The outline offset is 1 unit, or 2 from size 20 up: size 24 gives (2, 2) and size 18
			// gives (1, 1).
			float d = 1f;
			if (defaultMessageLabel.fontSize >= 20)
			{
				d = 2f;
			}
			defaultMessageLabel.effectDistance = new Vector2(d, d);
		}
		else
		{
			// Cleared explicitly so that an outline from an earlier message is not kept.
			defaultMessageLabel.effectStyle = UILabel.Effect.None;
		}
	}
}
