/*
 * Confirmation popup for applying to an event grade. It shows the grade, a message naming it and
 * the event's start-to-end period. When the apply button is pressed, it reports the stored grade
 * through onApply.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class DrefesEventApplyConfirmView : TweenView
{
	[SerializeField]
	private DrefesEventGradeViewModel drefesEventGradeViewModel;
	[SerializeField]
	private UILabel messageLabel;
	[SerializeField]
	private UILabel periodLabel;
	private System.Action<DrefesEventGrade> onApply;
	private DrefesEventGrade drefesEventGrade;

	public static GameObject Prefab
		=> Resources.Load<GameObject>("Prefabs/DrefesEvent/DrefesEventApplyConfirmView");

	public void Initialize(DrefesEvent drefesEvent, DrefesEventGrade drefesEventGrade, System.Action<DrefesEventGrade> onApply, Dictionary<string, Asset> assetDictionary)
	{
		this.onApply = onApply;
		this.drefesEventGrade = drefesEventGrade;

		this.drefesEventGradeViewModel.BindEntityToView(assetDictionary, drefesEventGrade);

		UIUtil.TrySetText(this.messageLabel, string.Format(AppLocalization.Dictionary.DrefesEventApplyConfirmViewMessageFormat, drefesEventGrade.Name));

		// The period format receives four values in this order: start month/day, start
		// hour:minute, end month/day and end hour:minute.
		var text = string.Format
		(
			AppLocalization.Dictionary.RangePeriodDashFormat,
			TextUtil.DateTimeFormatMMddZeroSuppress(drefesEvent.BeganAt),
			TextUtil.DateTimeFormatHHmmZeroFill(drefesEvent.BeganAt),
			TextUtil.DateTimeFormatMMddZeroSuppress(drefesEvent.EndedAt),
			TextUtil.DateTimeFormatHHmmZeroFill(drefesEvent.EndedAt)
		);
		UIUtil.TrySetText(this.periodLabel, text);
	}

	public void OnClickApplyButton()
	{
		// The view does not close itself here; the callback decides what follows.
		if (this.onApply != null) this.onApply(this.drefesEventGrade);
	}
}
