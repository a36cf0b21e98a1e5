/*
 * Shows a raid live's point progress as a bar, a remaining-points label and a whole percent, with
 * helpers to hide the widget or bring it back animated or at once.
 */
using GameKit;
using UnityEngine;

public class LiveAchievementRatio : MonoBehaviour
{
	[SerializeField]
	private UIProgressBar progressBar;
	[SerializeField]
	private UILabel remainPoint;
	[SerializeField]
	private UILabel percent;

	private RaidLive live;
	private Vector3 hiddenPosition = new Vector3(0, 100, 0);

	public void Initialize(RaidLive live)
	{
		this.live = live;
		this.UpdateView(live.CurrentPt);
	}

	public void UpdateView(int currentPoint)
	{
		// Points above the maximum are capped, so the bar never passes full and the remainder
		// never goes negative.
		if (currentPoint > this.live.MaxPt)
		{
			currentPoint = (int)this.live.MaxPt;
		}
		this.progressBar.value = (float)currentPoint / (float)this.live.MaxPt;
        int remainPointNumber = this.live.MaxPt - currentPoint;
        this.remainPoint.SetText(string.Format(AppLocalization.Dictionary.LiveRemainPointFormat, TextUtil.NumberFormat(remainPointNumber)));
        // Multiplying by 100L keeps the math in long so large points cannot overflow int; integer
        // division truncates, so 500 of 2000 gives 25 and 1999 of 2000 gives 99.
        long percentInt = currentPoint * 100L / live.MaxPt;
        this.percent.SetText(string.Format("{0}%", percentInt));
    }

	public void Hide()
	{
		this.transform.localPosition = hiddenPosition;
	}
	
	public void Show()
	{
		TweenY.Add(this.gameObject, 0.2f, 0f);
	}

	public void ShowImmediate()
	{
		this.transform.localPosition = Vector3.zero;
	}
}
