/*
 * Drives one management plan button. Initialize sets the lock state, the tap sound and, for a
 * running plan with a card, the card image; it then calls UpdateView to write the remaining time.
 * UpdateView reads only the stored current management and the TimeService clock, so it can be
 * called again to refresh the countdown. A tap passes the stored management to the callback.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class ManagementPlanButton : MonoBehaviour {
	[SerializeField]
	CardViewModel userCardViewModel;
	[SerializeField]
	UISprite lockSprite;
	[SerializeField]
	UILabel remainingTimeLabel;

	Management management;
	UserManagement userManagement;
	UserCurrentManagement userCurrentManagement;

	private Action<Management> onClickManagement;

	public void Initialize (Management management, UserManagement userManagement, UserCurrentManagement userCurrentManagement, UserCard userCard,
	                        Dictionary<string, Asset> assetDictionary, Action<Management> onClickManagement)
	{
		this.management = management;
		this.userCurrentManagement = userCurrentManagement;
		this.onClickManagement = onClickManagement;

		// The sound depends on state: Alert when locked, SmallTransition when released, and
		// TapButton when released with both a current management and a card.
		PlayAudio playAudio = NGUITools.AddMissingComponent<PlayAudio> (gameObject);

		if (userManagement.ReleasedManagementIds.Contains (management.Id)) {
			GameKit.UIUtil.TrySetActive (lockSprite, false);
			playAudio.Type = PlayAudio.AudioType.SmallTransition;

			if (null != userCurrentManagement && null != userCard) {
				userCardViewModel.AssetDictionary = assetDictionary;
				userCardViewModel.UserCard = userCard;
				playAudio.Type = PlayAudio.AudioType.TapButton;
			}
		} else {
			GameKit.UIUtil.TrySetActive (lockSprite, true);
			playAudio.Type = PlayAudio.AudioType.Alert;
		}

		UpdateView ();
	}

	public void UpdateView()
	{
		if (null != userCurrentManagement) {
			// This span is negative once EndedAt has passed.
			TimeSpan remainingTime = userCurrentManagement.EndedAt - GameKit.Service<TimeService>.SharedInstance.CurrentTime;
			// For example, 1h05m left uses HH:mm:ss, 45 minutes uses mm:ss, and a past end time
			// shows zero rather than a negative span.
			if (TextUtil.IntTotalHours (remainingTime) > 0) {
				GameKit.UIUtil.TrySetText (remainingTimeLabel, TextUtil.TimeSpanFormatHHmmssZeroFill (remainingTime));
			} else if (remainingTime.TotalSeconds > 0) {
				GameKit.UIUtil.TrySetText (remainingTimeLabel, TextUtil.TimeSpanFormatmmssZeroFill (remainingTime));
			} else {
				GameKit.UIUtil.TrySetText (remainingTimeLabel, TextUtil.TimeSpanFormatmmssZeroFill (TimeSpan.FromSeconds (0)));
			}
		} else {
			// With no current management there is no end time, so a fixed text is shown instead.
			GameKit.UIUtil.TrySetText (remainingTimeLabel, AppLocalization.Dictionary.ManagementUnknownRestTime);
		}
	}

	public void OnClickManagement ()
	{
		if( null != onClickManagement) this.onClickManagement( this.management);
	}
}
