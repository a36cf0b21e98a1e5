/*
 * Show sets the localized prompt, activates the object and fades its alpha from 0 to 1 over 0.2
 * seconds; Hide deactivates it with no fade.
 */
using UnityEngine;

/// <summary>
/// クエスト画面下の案内メッセージ (レッスンを選ぶ時だけ出す)
/// </summary>
public class QuestFooterMessage : MonoBehaviour
{
	[SerializeField]
	private UILabel messageLabel;

	private static readonly float fadeTime = 0.2f;

	public void Show()
	{
		messageLabel.TrySetText(AppLocalization.Dictionary.QuestSelectCategoryMessage);
		gameObject.SetActive(true);
		GameKit.TweenA.Add(gameObject, fadeTime, 1f).From(0f);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
