/*
 * Lets the user choose between two accounts. Initialize fills a name, level and last-login label
 * for each account. The two select handlers open a confirmation dialog, and its action passes the
 * chosen user to the callback. Placeholders replace an empty name, a level of 0 and an unset login
 * date.
 */
using System;

public class SelectAccountView : PlainView
{
	public static UnityEngine.GameObject Prefab => UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/SelectAccountView");

	[UnityEngine.SerializeField] UILabel noticeMessage;

	[UnityEngine.SerializeField] UILabel userName1;
	[UnityEngine.SerializeField] UILabel userLevel1;
	[UnityEngine.SerializeField] UILabel loginTimeLabel1;

	[UnityEngine.SerializeField] UILabel userName2;
	[UnityEngine.SerializeField] UILabel userLevel2;
	[UnityEngine.SerializeField] UILabel loginTimeLabel2;

	Action<User> onSelectUser;

	User user1;
	User user2;

	public void Initialize(User user1, User user2, Action<User> onSelectUser)
	{
		this.user1 = user1;
		this.user2 = user2;
		this.onSelectUser = onSelectUser;

		noticeMessage.text = AppLocalization.Dictionary.TakeOverSelectAccountGooglePlayNoticeMessage;

		userName1.text = UserName(user1);
		userLevel1.text = UserLevel(user1);
		loginTimeLabel1.text = UserLoginTime(user1);

		userName2.text = UserName(user2);
		userLevel2.text = UserLevel(user2);
		loginTimeLabel2.text = UserLoginTime(user2);
	}

	public void OnSelectUser1()
	{
		ShowConfirmView(user1);
	}

	public void OnSelectUser2()
	{
		ShowConfirmView(user2);
	}

	string UserName(User user)
	{
		return string.IsNullOrEmpty(user.Name) ? AppLocalization.Dictionary.TakeOverSelectAccountUserNameNotSet : user.Name;
	}

	string UserLevel(User user)
	{
		return user.Level == 0 ? "-" : user.Level.ToString();
	}

	string UserLoginTime(User user)
	{
		// new DateTime() falls in year 1, so any login in year 1 shows "--/--/--"; other dates
		// show as yyyy/MM/dd.
		var nilDateTime = new DateTime();
		var timeDisplayText = string.Format(AppLocalization.Dictionary.TakeOverSelectAccountLastLoginTimeFormat,
			user.LoggedOn.Year == nilDateTime.Year ? "--/--/--" : user.LoggedOn.ToString("yyyy/MM/dd"));
		return timeDisplayText;
	}

	void ShowConfirmView(User user)
	{
		var confirmMessage = string.Format(AppLocalization.Dictionary.TakeOverSelectAccountConfirmMessageFormat, UserName(user));
		// The callback runs only from the lambda handed to the dialog, not when the account button
		// is pressed.
		this.ParentController().ShowDialogView(confirmMessage, null, () => { onSelectUser(user); }, null, false, true, false);
	}
}
