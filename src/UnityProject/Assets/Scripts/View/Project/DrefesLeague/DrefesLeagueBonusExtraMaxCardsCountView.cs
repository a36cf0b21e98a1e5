/*
 * Shows a bonus that raises the maximum card count: the given content is bound to its view model,
 * and the localized message template is formatted with that content's ContentsCount.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Uween;

public class DrefesLeagueBonusExtraMaxCardsCountView : TweenView
{
	[SerializeField] private ContentViewModel contentViewModel;
	[SerializeField] private UILabel message;

	public static GameObject Prefab {
		get { return Resources.Load<GameObject>("Prefabs/DrefesLeague/DrefesLeagueBonusExtraMaxCardsCountView"); }
	}

	public void Initialize(Content extraMaxCardsCountContent)
	{
	    contentViewModel.BindEntityToView(extraMaxCardsCountContent);

		UIUtil.TrySetText(message, string.Format(AppLocalization.Dictionary.DrefesLeagueExtraMaxCardsCountViewMessage, extraMaxCardsCountContent.ContentsCount));
	}
}
