/*
 * Shows remaining days; Change flips the label by scaling its Y to 0, setting the new number and
 * scaling back to 1, each leg taking flipTime, then calls completion.
 */
using System;
using UnityEngine;
using Uween;

/// <summary>
/// クエストの残り日数 (時間割) の表示
/// 日数が変わる時は表示をめくるように切り替える
/// </summary>
public class QuestTimeTable : MonoBehaviour
{
	[SerializeField]
	private UILabel remainingDaysLabel;

	/// <summary>めくる演出の片道の時間</summary>
	[SerializeField]
	private float flipTime = 0.15f;

	/// <summary>
	/// Null until the first set, so a first Change with a label present animates.
	/// </summary>
	private int? currentRemainingDays;

	/// <summary>
	/// 演出なしで残り日数を表示する
	/// </summary>
	public void SetDefaultDay(int remainingDays)
	{
		currentRemainingDays = remainingDays;
		remainingDaysLabel.TrySetText(remainingDays);
		remainingDaysLabel.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// 残り日数を切り替えて、演出が終わったら completion を呼ぶ
	/// </summary>
	public void Change(int remainingDays, Action completion)
	{
		if (currentRemainingDays == remainingDays || remainingDaysLabel == null)
		{
			SetDefaultDay(remainingDays);
			if (completion != null)
			{
				completion();
			}
			return;
		}

		// Updated before the tweens so a Change made during a flip compares against the new value.
		currentRemainingDays = remainingDays;
		var labelObject = remainingDaysLabel.gameObject;
		TweenSY.Add(labelObject, flipTime, 0f).Then(() =>
		{
			remainingDaysLabel.TrySetText(remainingDays);
			TweenSY.Add(labelObject, flipTime, 1f).Then(() =>
			{
				if (completion != null)
				{
					completion();
				}
			});
		});
	}
}
