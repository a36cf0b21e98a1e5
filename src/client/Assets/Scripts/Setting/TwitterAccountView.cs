/*
 * Settings view for linking a Twitter account. UpdateView hides every mark, button and the name
 * label, then shows the disconnected state or the connected state with the formatted screen name,
 * depending on whether twitterAccount is null. Connecting logs in through the Twitter SDK, sends
 * the session id and user name to the server and redraws from the returned account. Disconnecting
 * clears the account once the server answers.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using Fabric.Twitter;

public class TwitterAccountView : TweenView
{
	#region serialize

	[SerializeField]
	UISprite connectedMark; // @prefab img_Connection
	[SerializeField]
	UISprite disconnectedMark; // @prefab img_Unconnection
	[SerializeField]
	NavigationButton connectButton; // @prefab btn_Connect
	[SerializeField]
	NavigationButton disconnectButton; // @prefab btn_Cancel
	[SerializeField]
	UILabel twitterScreenName; // @prefab lbl_ID

	#endregion

	#region field

	TwitterAccount twitterAccount;

	#endregion

	#region register method

	public void Initialize(TwitterAccount twitterAccount)
	{
		this.twitterAccount = twitterAccount;

		UpdateView();
	}

	#endregion

	#region event handler

	public void OnClickConnectButton()
	{
		Twitter.LogIn(delegate (TwitterSession _session)
		{
			this.ConnectTwitter(_session.id.ToString(), _session.userName);
			// The SDK session is only needed to read the id and name, so it is logged out right
			// after handing them on; the server request continues on its own.
			Twitter.LogOut();
		}, delegate (ApiError _error)
		{
			// A failed login only shows a localized message; the view keeps its current state.
			this.ParentController().ShowDialogView(AppLocalization.Dictionary.SettingsTwitterLoginFailedMessage, null, null);
		});
	}

	public void OnClickDisconnectButton()
	{
		this.DisconnectTwitter();
	}

	#endregion

	#region public method

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Setting/TwitterAccountView");
		}
	}

	#endregion

	#region event handlers


	#endregion

	#region private method

	void UpdateView()
	{
		// Resetting everything first leaves only one state's marks and button visible.
		UIUtil.TrySetActive(connectedMark, false);
		UIUtil.TrySetActive(disconnectedMark, false);
		UIUtil.TrySetActive(connectButton, false);
		UIUtil.TrySetActive(disconnectButton, false);
		UIUtil.TrySetText(twitterScreenName, string.Empty);

		if (twitterAccount == null)
		{
			UIUtil.TrySetActive(disconnectedMark, true);
			UIUtil.TrySetActive(connectButton, true);
		}
		else
		{
			UIUtil.TrySetActive(connectedMark, true);
			UIUtil.TrySetActive(disconnectButton, true);
			UIUtil.TrySetText(twitterScreenName, string.Format(AppLocalization.Dictionary.SettingsTwitterScreenNameFormat, twitterAccount.TwitterScreenName));
		}
	}

	private void ConnectTwitter(string twitterId, string twitterName)
	{
		var request = new TwitterAccountConnectRequest(twitterId, twitterName);
		this.ParentController().CommunicateServer(request, (_response) =>
		{
			var response = _response as TwitterAccountConnectResponse;
			this.twitterAccount = response.TwitterAccount;
			this.UpdateView();
		}, true);
	}

	private void DisconnectTwitter()
	{
		var request = new TwitterAccountDisconnectRequest();
		this.ParentController().CommunicateServer(request, (_response) =>
		{
			// The local account is cleared only inside the server callback, so the view changes
			// after the reply.
			this.twitterAccount = null;
			this.UpdateView();
		});
	}

	#endregion
}
