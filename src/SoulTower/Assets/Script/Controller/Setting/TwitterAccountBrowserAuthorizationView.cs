/*
 * Links a Twitter account by opening a server-supplied authorization URL in the browser and
 * checking the result when the app regains focus. The server returns the account together with a
 * fresh URL on each show or disconnect request, and both fields are replaced from those responses.
 * isInTwitterAuthorizing marks that a browser round trip is pending. dialogView blocks further
 * requests while a dialog opened here is shown. Error dialogs close the whole view when they are
 * dismissed.
 */
using GameKit;
using System;
using UnityEngine;

public class TwitterAccountBrowserAuthorizationView : TwitterAccountViewBase
{
    //
    // Private
    //
    private TwitterAccount  twitterAccount;
    /// <summary>
    /// This is non-null while a dialog opened by this view is shown. While it is set, both request
    /// methods return without calling the server or their completion.
    /// </summary>
    private DialogView      dialogView;
    private bool            isInTwitterAuthorizing;
    /// <summary>
    /// Each URL is used once: it is cleared after opening and refilled from the next server
    /// response.
    /// </summary>
    private string          authorizationUrl;

    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/TwitterAccountBrowserAuthorizationView"); } }

    //
    // public
    //
    public void Initialize(TwitterAccount twitterAccount, string authorizationUrl)
    {
        this.twitterAccount = twitterAccount;
        this.authorizationUrl = authorizationUrl;

        UpdateView(this.twitterAccount);
    }

    //
    // connection
    //
    public void OnClickDisconnectButton()
    {
        DisconnectTwitter(() =>
        {
            UpdateView(this.twitterAccount);
        });
    }

    public void OnClickConnectButton()
    {
        // A null or empty URL, including one cleared by an earlier tap, shows a server error, and
        // the view closes when that dialog is dismissed.
        if (string.IsNullOrEmpty(authorizationUrl))
        {
            LogUtil.LogError("TwitterPrepareAuthorizationResponse: ERROR: authorizationUrl is null");
            ShowErrorDialog(AppLocalization.Dictionary.ServerErrorMessage);
            return;
        }

        // Only a well-formed absolute URI is opened.
        if (!Uri.IsWellFormedUriString(authorizationUrl, UriKind.Absolute))
        {
            LogUtil.LogError("TwitterPrepareAuthorizationResponse: ERROR: Invalid uri format authorizationUrl: " + authorizationUrl);
            ShowErrorDialog(AppLocalization.Dictionary.ServerErrorMessage);
            return;
        }

        this.isInTwitterAuthorizing = true;
        // ブラウザ認証
        Service<BrowserService>.SharedInstance.OpenURL(authorizationUrl);
        authorizationUrl = null;
    }

    /// <summary>
    /// This runs on every regain of focus, not only after the browser, and refetches the account
    /// and URL each time.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            RequestTwitterDetailAndAuthorizationUrl(() =>
            {
                this.UpdateView(this.twitterAccount);
                this.CheckTwitterAuthorized();
            });
        }
    }

    private AppErrorHandler ErrorHandler()
    {
        return new AppErrorHandler(this.ParentController())
        {
            OnNetworkError = _appStatusCode =>
            {
                this.ShowErrorDialog(AppErrorHandler.GetErrorMessage(_appStatusCode));
            },
            OnFailure = _appStatusCode =>
            {
                this.ShowErrorDialog(AppErrorHandler.GetErrorMessage(_appStatusCode));
            }
        };
    }

    private void ShowErrorDialog(string message)
    {
        this.dialogView = this.ParentController().ShowDialogView(message, null, () =>
        {
            this.dialogView = null;
            Close();
        });
    }

    private void CheckTwitterAuthorized()
    {
        if (isInTwitterAuthorizing)
        {
            // Failure is judged only by no account coming back. The dialog is skipped if another
            // one is already open, and the pending flag is cleared either way.
            if (this.twitterAccount == null && this.dialogView == null)
            {
                this.dialogView = this.ParentController().ShowDialogView(AppLocalization.Dictionary.SettingsTwitterLoginFailedMessage, null, () =>
                {
                    this.dialogView = null;
                });
            }
            this.isInTwitterAuthorizing = false;
        }
    }

    private void DisconnectTwitter(Action completion = null)
    {
        if (this.dialogView != null)
            return;

        var request = new TwitterAccountDisconnectWithPrepareAuthorizationRequest();
        this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, _response =>
        {
            var response = _response as TwitterAccountDisconnectWithPrepareAuthorizationResponse;
            this.twitterAccount = null;
            // The new URL lets the player connect again right after unlinking.
            this.authorizationUrl = response.AuthorizationUrl;

            if (completion != null)
            {
                completion();
            }
        }, this.ErrorHandler());
    }

    private void RequestTwitterDetailAndAuthorizationUrl(Action completion = null)
    {
        if (this.dialogView != null)
            return;

        var request = new TwitterAccountShowWithPrepareAuthorizationRequest();
        this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, _response =>
        {
            var response = _response as TwitterAccountShowWithPrepareAuthorizationResponse;
            this.twitterAccount = response.TwitterAccount;
            this.authorizationUrl = response.AuthorizationUrl;

            if (completion != null)
            {
                completion();
            }
        }, this.ErrorHandler());
    }
}
