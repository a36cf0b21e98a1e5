/*
 * Links a Twitter account through the Fabric Twitter login and the game server, and unlinks it
 * with a server request. Each server response replaces the stored account and redraws the view
 * through the base class.
 */
using Fabric.Twitter;
using UnityEngine;

using LS = AppLocalization;

public class TwitterAccountFabricAuthorizationView : TwitterAccountViewBase
{
    //
    // Private
    //
    private TwitterAccount twitterAccount;

    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/TwitterAccountFabricAuthorizationView"); } }

    //
    // public
    //
    public void Initialize(TwitterAccount twitterAccount)
    {
        this.twitterAccount = twitterAccount;
        UpdateView(this.twitterAccount);
    }

    //
    // connection
    //
    public void OnClickConnectButton()
    {
        // FabricのTwitterログイン機能で認証
        var session = Fabric.Twitter.Twitter.Session;
        // With no Fabric session, the login prompt runs first, and the same connect and logout
        // happen in its success callback. A login error only shows the failed dialog.
        if (session == null)
        {
            Fabric.Twitter.Twitter.LogIn((TwitterSession _session) =>
            {
                this.ConnectTwitter(_session.id.ToString(), _session.userName);
                Fabric.Twitter.Twitter.LogOut();
            }, (ApiError _error) =>
            {
                this.ParentController().ShowDialogView(LS.Dictionary.SettingsTwitterLoginFailedMessage);
            });
            return;
        }

        // 次ログインする場合はセッションをログアウト
        this.ConnectTwitter(session.id.ToString(), session.userName);
        Fabric.Twitter.Twitter.LogOut();
    }

    public void OnClickDisconnectButton()
    {
        this.DisconnectTwitter();
    }

    private void ConnectTwitter(string twitterId, string twitterName)
    {
        var request = new TwitterAccountConnectRequest(twitterId, twitterName);
        this.ParentController().CommunicateServer(request, _response =>
        {
            var response = _response as TwitterAccountConnectResponse;
            // The view shows the account the server returns, not the Fabric session's name.
            this.twitterAccount = response.TwitterAccount;
            UpdateView(this.twitterAccount);
        }, true);
    }

    private void DisconnectTwitter()
    {
        var request = new TwitterAccountDisconnectRequest();
        this.ParentController().CommunicateServer(request, _response =>
        {
            // The account is cleared only after the server accepts the disconnect.
            this.twitterAccount = null;
            UpdateView(this.twitterAccount);
        });
    }
}
