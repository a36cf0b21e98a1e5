/*
 * Button for one event grade that is enabled only when the grade is available and shows the
 * grade's button texture. It reports its grade through separate callbacks for choosing the grade
 * and for opening its bonus.
 */
using GameKit;
using UnityEngine;

public class DrefesEventApplyEventGradeItem : MonoBehaviour
{
	[SerializeField]
	private UIButton eventGradeButton;
	[SerializeField]
	private UITexture texture;
	private DrefesEventGrade drefesEventGrade;
	private System.Action<DrefesEventGrade> onClickEventGrade;
	private System.Action<DrefesEventGrade> onClickBonus;

	public void Initialize
	(
		DrefesEventGrade drefesEventGrade,
		bool available,
		System.Action<DrefesEventGrade> onClickEventGrade,
		System.Action<DrefesEventGrade> onClickBonus,
		System.Collections.Generic.Dictionary<string, Asset> assetDictionary
	)
	{
		this.drefesEventGrade = drefesEventGrade;
		this.onClickEventGrade = onClickEventGrade;
		this.onClickBonus = onClickBonus;

		// A disabled grade keeps its texture and callbacks; only the button's enabled state
		// changes.
		if (available)
		{
			this.eventGradeButton.isEnabled = true;
		}
		else
		{
			this.eventGradeButton.isEnabled = false;
		}

		UIUtil.TrySetTexture(this.texture, assetDictionary, drefesEventGrade.ButtonAssetCode);
	}

	public void OnClickEventGrade()
	{
		if (this.onClickEventGrade != null) this.onClickEventGrade(this.drefesEventGrade);
	}

	public void OnClickBonus()
	{
		if (this.onClickBonus != null) this.onClickBonus(this.drefesEventGrade);
	}
}
