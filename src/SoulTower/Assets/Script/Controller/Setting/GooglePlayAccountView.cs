/*
 * Shows the Google Play account link state, links or unlinks the account, and opens the
 * achievements screen. Initialize is the state setter that every path ends in. It rebinds the
 * achievement click, updates the six widgets through UpdateView and stores the connected flag with
 * SocialGameServerCommunicator. When connected, it also starts a CallBackPerInterval poll that
 * switches the panel to disconnected once authentication is lost. The login and logout buttons
 * reload the user, check the status with SocialAccountUtil, and then connect, disconnect or just
 * refresh; a Canceled status is ignored here. Unlinking clears the saved game first and signs out
 * only if that succeeds.
 */
using GameKit;
using GooglePlayGames.BasicApi.SavedGame;
using System;
using UnityEngine;

using LS = AppLocalization;

public class GooglePlayAccountView : TweenView
{
    //
    // Serialize
    //
    [SerializeField] private UISprite   connectedMark;
    [SerializeField] private UISprite   disconnectedMark;
    [SerializeField] private NavigationButton connectButton;
    [SerializeField] private NavigationButton disconnectButton;
    [SerializeField] private NavigationButton achievementButton;
    [SerializeField] private NavigationButton disabledAchievementButton;
    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/GooglePlayAccountView"); } }

    //
    // Private
    //
    private CallBackPerInterval callback;
    private static Action<bool> cgl;

    //
    // public
    //
    public void Initialize(SocialAccountUtil.AccountConnectionStatus status)
    {
        // onClick is assigned rather than added, so repeated Initialize calls keep a single
        // achievement handler.
        var al = achievementButton.gameObject.GetComponent<UIEventListener>();
        al.onClick = _ => OnClickAchievement();

        //画面反映
        this.UpdateView(status);

        if(status == SocialAccountUtil.AccountConnectionStatus.Connected)
        {
            SocialGameServerCommunicator.SetGameCenterAccountConnected(true);

            //認証状態の定期監視を開始
            callback = ComponentUtil.GetComponent<CallBackPerInterval>(this.gameObject);
            // The poller stops itself before calling Initialize with Disconnected, and that branch
            // does not restart it, so a lost session produces one switch to the unlinked layout.
            callback.Callback = () =>
            {
                if (!SocialGameServerCommunicator.IsAuthenticated())
                {
                    callback.Doing = false;
                    this.Initialize(SocialAccountUtil.AccountConnectionStatus.Disconnected);
                }
            };
            // Doing is set last so the callback and interval are in place before polling is
            // enabled.
            callback.Interval = 0.0001f;
            callback.Doing = true;

        }
        else
        {
            SocialGameServerCommunicator.SetGameCenterAccountConnected(false);
        }
    }

    /// <summary>
    /// Each pair is complementary. Linked shows the connected mark, the disconnect button and the
    /// active achievement button; unlinked shows the disconnected mark, the connect button and the
    /// disabled achievement button.
    /// </summary>
    private void UpdateView(SocialAccountUtil.AccountConnectionStatus status)
    {
        var isConnected = status == SocialAccountUtil.AccountConnectionStatus.Connected;

        UIUtil.TrySetActive(connectedMark, isConnected);
        UIUtil.TrySetActive(disconnectedMark, !isConnected);
        UIUtil.TrySetActive(connectButton, !isConnected);
        UIUtil.TrySetActive(disconnectButton, isConnected);
        UIUtil.TrySetActive(achievementButton, isConnected);
        UIUtil.TrySetActive(disabledAchievementButton, !isConnected);
    }

    public void OnClickGoogleLogin()
    {
        this.ParentController().CommunicateServer(new UserReloadRequest()
            , Loading.LoadingViewType.Mini
            , _ =>
            {
                SocialAccountUtil.CheckSocialAccountConnection(this.ParentController()
                , status =>
                {
                    switch (status)
                    {
                        // Unlike the Game Center view, a canceled login shows no dialog and leaves
                        // the view as it is.
                        case SocialAccountUtil.AccountConnectionStatus.Canceled:
                            break;
                        case SocialAccountUtil.AccountConnectionStatus.Connected:
                            this.Initialize(status);
                            break;
                        case SocialAccountUtil.AccountConnectionStatus.Disconnected:
                            this.ConnectGoogle();
                            break;
                    }
                });
            });
    }

    public void OnClickGoogleLogout()
    {
        this.ParentController().CommunicateServer(new UserReloadRequest()
            , Loading.LoadingViewType.Mini
            , _ =>
            {
                SocialAccountUtil.CheckSocialAccountConnection(this.ParentController()
                , status =>
                {
                    switch (status)
                    {
                        case SocialAccountUtil.AccountConnectionStatus.Canceled:
                            break;
                        case SocialAccountUtil.AccountConnectionStatus.Connected:
                            this.DisconnectGoogle();
                            break;
                        case SocialAccountUtil.AccountConnectionStatus.Disconnected:
                            this.Initialize(status);
                            break;
                    }
                });
            });
    }

    public void OnClickAchievement()
    {   
        // The achievements UI opens only while authenticated, and its result callback does
        // nothing.
        if (SocialGameServerCommunicator.IsAuthenticated())
        {
            SocialGameServerCommunicator.ShowAchievementsUI((bool _result) =>
            {
            });
        }
    }

    //
    // Private
    //
    private void ShowLoginInstruction()
    {
        this.ParentController().ShowDialogView(LS.Dictionary.SettingsInstructLoginGameCenterMessage);
    }

    private void ConnectGoogle()
    {
        // Initialize with Connected also sets the connected flag and starts the authentication
        // poll.
        SocialAccountUtil.SyncronizeSocialAccountConnection(this.ParentController(), () =>
        {
            this.Initialize(SocialAccountUtil.AccountConnectionStatus.Connected);
        });
    }

    private void DisconnectGoogle()
    {
        Loading.SharedInstance.Show(Loading.LoadingViewType.Mini);

        // Loading is hidden whatever the result. On any status other than Success the player stays
        // signed in and the panel stays linked.
        SocialGameServerCommunicator.ClearSavedGame((SavedGameRequestStatus result) =>
        {
            Loading.SharedInstance.Hide();
            if (result == SavedGameRequestStatus.Success)
            {
                SocialGameServerCommunicator.SignOut();
                this.Initialize(SocialAccountUtil.AccountConnectionStatus.Disconnected);
            }
        });
    }
}
