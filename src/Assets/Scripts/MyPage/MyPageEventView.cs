/*
 * Shows the My Page event banner. While rookie missions are not yet cleared, it shows the rookie
 * mission texture and a notice-count badge; once they are cleared, it shows the announcement
 * texture and hides the badge. A tap on the banner makes the same check and either shows an
 * announcement dialog or invokes OnClickRookieMission.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyPageEventView : MonoBehaviour
{
	[SerializeField] private UITexture eventBanner;
	[SerializeField] private UISprite rookieMissionBadge;
	[SerializeField] private Texture2D rookieMissionTexture;
	[SerializeField] private Texture2D eventAnnounceTexture;
	public System.Action OnClickRookieMission { get; set; }
	public void Initialize(UserRookieMission userRookieMission)
	{
		// ルーキーミッション
		if (GameKit.Service<UserService>.SharedInstance.User.RookieMissionCleared) {
			eventBanner.SetTexture (eventAnnounceTexture);
			rookieMissionBadge.gameObject.SetActive (false);
		}
		else {
			eventBanner.SetTexture (rookieMissionTexture);
			var rookieMissionBadgeLabel = rookieMissionBadge.gameObject.GetComponentInChildren<UILabel> ();
			// Without a child label, neither the badge text nor its visibility is updated. The
			// badge shows only for a positive count, so a count of 0 hides it.
			if (rookieMissionBadgeLabel != null) {
				rookieMissionBadgeLabel.text = userRookieMission.NoticeCount.ToString ();
				rookieMissionBadge.SetActive(0 < userRookieMission.NoticeCount);
			}
		}
	}

	public void OnClickBanner()
	{
		if (GameKit.Service<UserService>.SharedInstance.User.RookieMissionCleared) {
			this.ParentController ().ShowDialogView (AppLocalization.Dictionary.EventAnnounceMessage, okCompleted: () => {}, playAlert: false, cancelable: false);
		}
		else {
			// While missions are uncleared, a tap invokes this callback without a null check, so
			// it must be set before the banner can be tapped.
			this.OnClickRookieMission();
		}
	}
}
