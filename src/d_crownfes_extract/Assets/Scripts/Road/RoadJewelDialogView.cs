/*
 * Side dialog showing the user's coins and owned count of each road jewel. show slides the panel
 * in from the right to a centred x; Close fades the back panel, slides the panel out, and closes
 * the view only when that move ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameKit;

public class RoadJewelDialogView : PlainView
{
	[SerializeField]
	private GameObject jewelDialogPanel;
	[SerializeField]
	private UISprite jewelDialogSprite;
	[SerializeField]
	private UILabel CoinLabel;

	[SerializeField]
	private List<UILabel> jewelCounts;
	[SerializeField]
	private TweenAlpha BackPanelTweenAlpha;
	private Action mTappedActionRelease;

	protected override void show()
	{
		jewelDialogPanel.transform.localPosition = TweenView.OffScreenPoint.Right;
		float screenWidth = GetComponent<UIRect>().GetWidth();
		// Centres the sprite, e.g. screen width 1136 and sprite width 600 give 568 − 300 = 268.
		float baseOfs = screenWidth * 0.5f - jewelDialogSprite.GetWidth() * 0.5f;
		var targetPosition = new Vector3(baseOfs, 0f);

		TweenUtil.MoveTo(jewelDialogPanel, targetPosition, 0.1f, iTween.EaseType.linear, null);
	}

	public override void Close()
	{
		BackPanelTweenAlpha.PlayReverse();
		TweenUtil.MoveTo(jewelDialogPanel, TweenView.OffScreenPoint.Right, 0.1f, iTween.EaseType.linear, () =>
		{
			base.Close();
		});
	}

	public void Begin(int userCoin, Dictionary <int, int> roadItemMap)
	{
		CoinLabel.SetText(userCoin);
		for(int i = 0; i < jewelCounts.Count; i++)
		{
			// Label i shows the count for Jewel.RoadKeys[i], so RoadKeys needs at least as many
			// entries as labels and roadItemMap must contain each key.
			jewelCounts[i].SetText(string.Format(AppLocalization.Get("RoadDialogOwnCount"), roadItemMap[Jewel.RoadKeys[i]]));
		}
	}
}
