/*
 * Shows whether the Game Center account is linked and lets the player link or unlink it. Both
 * buttons first send a UserReloadRequest with a mini loading view, then, in its callback, ask
 * SocialAccountUtil for the current connection status and branch on it. Canceled shows a login
 * instruction dialog, and a status that already matches the wanted state only refreshes the view.
 * Any other status runs the link or unlink. Initialize is the single place where the marks and
 * buttons are switched, and every path ends by calling it with the new status.
 */
using GameKit;
using UnityEngine;

using LS = AppLocalization;

public class GameCenterAccountView : TweenView
{
    //
    // Serialize
    //

    [SerializeField] private UISprite connectedMark;
    [SerializeField] private UISprite disconnectedMark;
    [SerializeField] private NavigationButton connectButton;
    [SerializeField] private NavigationButton disconnectButton;

    //
    // Property
    //
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Setting/GameCenterAccountView"); } }

    /// <summary>
    /// Only Connected counts as linked; Canceled or any other status shows the unlinked layout.
    /// Each mark pair and button pair always has exactly one member visible.
    /// </summary>
    public void Initialize(SocialAccountUtil.AccountConnectionStatus status)
    {
        bool isConnected = status == SocialAccountUtil.AccountConnectionStatus.Connected;

        this.connectedMark.gameObject.SetActive(isConnected);
        this.disconnectedMark.gameObject.SetActive(!isConnected);
        this.connectButton.gameObject.SetActive(!isConnected);
        this.disconnectButton.gameObject.SetActive(isConnected);
    }

    //
    // public
    //
    public void OnClickConnectButton()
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
                    // Canceled means the platform login was not completed, so the player is told
                    // to sign in and nothing is changed.
                    case SocialAccountUtil.AccountConnectionStatus.Canceled:
                        this.ShowLoginInstruction();
                        break;
                    // The account is already linked, so no connect call is made and the view is
                    // only brought up to date.
                    case SocialAccountUtil.AccountConnectionStatus.Connected:
                        this.Initialize(status);
                        break;
                    case SocialAccountUtil.AccountConnectionStatus.Disconnected:
                        this.ConnectGameCenter();
                        break;
                }
            });
        });
    }

    public void OnClickDisconnectButton()
    {
        this.ParentController().CommunicateServer(new UserReloadRequest()
                                                    , Loading.LoadingViewType.Mini
                                                    , _ =>
        {
            SocialAccountUtil.CheckSocialAccountConnection(this.ParentController()
            ,status =>
            {
                switch (status)
                {
                    case SocialAccountUtil.AccountConnectionStatus.Canceled:
                        this.ShowLoginInstruction();
                        break;
                    case SocialAccountUtil.AccountConnectionStatus.Connected:
                        this.DisconnectGameCenter();
                        break;
                    case SocialAccountUtil.AccountConnectionStatus.Disconnected:
                        this.Initialize(status);
                        break;
                }
            });
        });
    }

    //
    // Private
    //
    private void ShowLoginInstruction()
    {
        this.ParentController().ShowDialogView(LS.Dictionary.SettingsInstructLoginGameCenterMessage);
    }

    private void ConnectGameCenter()
    {
        // The local connected flag and the view change only inside the sync completion callback,
        // so nothing updates unless that callback runs.
        SocialAccountUtil.SyncronizeSocialAccountConnection(this.ParentController(), () =>
        {
            SocialGameServerCommunicator.SetGameCenterAccountConnected(true);
            this.Initialize(SocialAccountUtil.AccountConnectionStatus.Connected);

        });
    }

    private void DisconnectGameCenter()
    {
        // The mini loading view covers only the global id lookup and is hidden before the
        // disconnect request is sent.
        Loading.SharedInstance.Show(Loading.LoadingViewType.Mini);
        SocialGameServerCommunicator.GetGlobalId(globalId =>
        {
            Loading.SharedInstance.Hide();

            var request = new TakeOverDisconnectRequest(globalId, (int)SocialGameServerCommunicator.GetGameCenterType());
            this.ParentController().CommunicateServer(request, _response =>
            {
                // The flag is cleared and the view switched only after the server accepts the
                // takeover disconnect.
                SocialGameServerCommunicator.SetGameCenterAccountConnected(false);
                this.Initialize(SocialAccountUtil.AccountConnectionStatus.Disconnected);
            });
        });
    }
}
