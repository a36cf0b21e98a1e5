/*
 * Cycles through a list of card info display types on each tap and shows only the display object
 * that matches the current type. Initialize copies the list and picks the starting type, OnClick
 * advances to the next entry and reports it through onChange, and UpdateView sets the five display
 * objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// カード一覧で表示する情報 (ステータス・ロード・スキル・ユニット) を切り替えるボタン
/// タップするたびに与えられた種類を順に切り替え、現在の種類の表示だけを出す
/// </summary>
public class CardInfoDisplayTypeSwitcher : MonoBehaviour
{
	public enum CardInfoDisplayType
	{
		/// <summary>
		/// None has no display object, so selecting it hides all five.
		/// </summary>
		None,
		Status,
		IdolRoad,
		LessonSkill,
		DrefesSkill,
		Unit,
	}

	[SerializeField]
	private GameObject statusDisplay;

	[SerializeField]
	private GameObject idolRoadDisplay;

	[SerializeField]
	private GameObject lessonSkillDisplay;

	[SerializeField]
	private GameObject drefesSkillDisplay;

	[SerializeField]
	private GameObject unitDisplay;

	private Action<CardInfoDisplayType> onChange;
	private List<CardInfoDisplayType> cardInfoDisplayTypes = new List<CardInfoDisplayType>();
	/// <summary>
	/// Status is the type in use before Initialize runs.
	/// </summary>
	private CardInfoDisplayType currentCardInfoDisplayType = CardInfoDisplayType.Status;

	/// <summary>
	/// 切り替える種類
	/// </summary>
	public List<CardInfoDisplayType> CardInfoDisplayTypes
	{
		get { return cardInfoDisplayTypes; }
	}

	/// <summary>
	/// 現在の種類 (設定しても通知はしない)
	/// </summary>
	public CardInfoDisplayType CurrentCardInfoDisplayType
	{
		get { return currentCardInfoDisplayType; }
		// Setting the type redraws the view but does not call onChange, and the value need not be
		// in the list.
		set
		{
			currentCardInfoDisplayType = value;
			UpdateView();
		}
	}

	/// <param name="onChange">種類が切り替わった時</param>
	/// <param name="cardInfoDisplayTypes">切り替える種類 (この順に切り替える)</param>
	/// <param name="initialType">最初の種類 (切り替える種類に無ければ先頭)</param>
	public void Initialize(Action<CardInfoDisplayType> onChange, List<CardInfoDisplayType> cardInfoDisplayTypes, CardInfoDisplayType initialType = CardInfoDisplayType.Status)
	{
		this.onChange = onChange;
		// The list is copied, so later changes to the caller's list have no effect here.
		this.cardInfoDisplayTypes = (cardInfoDisplayTypes != null) ? new List<CardInfoDisplayType>(cardInfoDisplayTypes) : new List<CardInfoDisplayType>();

		// An empty or null list becomes a list holding only initialType, which makes OnClick do
		// nothing.
		if (this.cardInfoDisplayTypes.Count == 0)
		{
			this.cardInfoDisplayTypes.Add(initialType);
		}
		currentCardInfoDisplayType = this.cardInfoDisplayTypes.Contains(initialType) ? initialType : this.cardInfoDisplayTypes[0];
		UpdateView();
	}

	/// <summary>
	/// ボタンがタップされた: 次の種類に切り替える
	/// </summary>
	public void OnClick()
	{
		if (cardInfoDisplayTypes.Count <= 1)
		{
			return;
		}
		// For [Status, LessonSkill, Unit] with Unit current, index 2 gives (2 + 1) % 3 = 0 and
		// Status comes next; a current type not in the list gives index -1, so the first entry is
		// chosen.
		var index = cardInfoDisplayTypes.IndexOf(currentCardInfoDisplayType);
		currentCardInfoDisplayType = cardInfoDisplayTypes[(index + 1) % cardInfoDisplayTypes.Count];
		UpdateView();

		if (onChange != null)
		{
			onChange(currentCardInfoDisplayType);
		}
	}

	/// <summary>
	/// At most one display is active at a time.
	/// </summary>
	private void UpdateView()
	{
		GameKit.UIUtil.TrySetActive(statusDisplay, currentCardInfoDisplayType == CardInfoDisplayType.Status);
		GameKit.UIUtil.TrySetActive(idolRoadDisplay, currentCardInfoDisplayType == CardInfoDisplayType.IdolRoad);
		GameKit.UIUtil.TrySetActive(lessonSkillDisplay, currentCardInfoDisplayType == CardInfoDisplayType.LessonSkill);
		GameKit.UIUtil.TrySetActive(drefesSkillDisplay, currentCardInfoDisplayType == CardInfoDisplayType.DrefesSkill);
		GameKit.UIUtil.TrySetActive(unitDisplay, currentCardInfoDisplayType == CardInfoDisplayType.Unit);
	}
}
