/*
 * Fills the category and quest names (each left unchanged when null) and the start label, plays
 * the open sound, scales the object from half size with an overshoot, and calls completion once
 * the scale tween and displayTime have passed; Hide only deactivates it.
 */
using System;
using GameKit;
using UnityEngine;
using Uween;

/// <summary>
/// クエスト開始時のオープニング (カテゴリ名とクエスト名を出してから始める)
/// </summary>
public class QuestStartView : MonoBehaviour
{
	[SerializeField]
	private UILabel categoryName;

	[SerializeField]
	private UILabel questName;

	[SerializeField]
	private UILabel startLabel;

	/// <summary>表示しておく時間</summary>
	[SerializeField]
	private float displayTime = 1.5f;

	private static readonly float tweenTime = 0.3f;

	/// <summary>
	/// オープニングを表示し、表示し終えたら completion を呼ぶ (閉じるのは呼び出し側)
	/// </summary>
	public void StartOpening(QuestCategory questCategory, Quest quest, Action completion)
	{
		gameObject.SetActive(true);
		if (questCategory != null)
		{
			categoryName.TrySetText(questCategory.Name);
		}
		if (quest != null)
		{
			questName.TrySetText(quest.Name);
		}
		startLabel.TrySetText(AppLocalization.Dictionary.QuestStart);

		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
		TweenSXY.Add(gameObject, tweenTime, 1f).From(0.5f).EaseOutBack();

		var actionChain = ActionChainManager.Create(gameObject);
		// With defaults the wait is 0.3 + 1.5 = 1.8 seconds.
		actionChain.Wait(tweenTime + displayTime);
		actionChain.Add(() =>
		{
			if (completion != null)
			{
				completion();
			}
		});
		actionChain.Execute();
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
