/*
 * Links the platform social account to the game account in two flows, both starting from the
 * global id that SocialGameServerCommunicator returns. CheckSocialAccountConnection asks the
 * server which user owns that id, reports Connected only when it matches the current user, and
 * records the result. SyncronizeSocialAccountConnection takes over by global id, marks the account
 * connected and writes the client id to the saved game. An empty global id ends either flow early,
 * and both report through completion callbacks that may be null.
 */
using System;
using GameKit;

/// <summary>
/// Game Center / Google Play のアカウントとゲームのアカウントの連携
/// </summary>
public static class SocialAccountUtil
{
    public enum AccountConnectionStatus
    {
        /// <summary>連携済み</summary>
        Connected,
        /// <summary>未連携</summary>
        Disconnected,
        /// <summary>ソーシャルアカウントにログインできなかった</summary>
        Canceled,
    }

    /// <summary>
    /// ソーシャルアカウントが今のユーザーに連携されているか調べる
    /// </summary>
    public static void CheckSocialAccountConnection(AppPrefabController controller, Action<AccountConnectionStatus> completion)
    {
        SocialGameServerCommunicator.GetGlobalId(delegate (string _globalId)
        {
            // A null or empty global id counts as a failed social login and is reported as
            // Canceled.
            if (string.IsNullOrEmpty(_globalId))
            {
                Complete(completion, AccountConnectionStatus.Canceled);
                return;
            }

            controller.CommunicateServer(new TakeOverCheckAccountRequest(_globalId), Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
            {
                var response = _response as TakeOverCheckAccountResponse;
                User currentUser = Service<UserService>.SharedInstance.User;
                // A failed cast, a missing GameCenterUser or no current user all yield
                // Disconnected rather than an error.
                bool isConnected = response != null && response.GameCenterUser != null && currentUser != null
                    && response.GameCenterUser.Id == currentUser.Id;

                SocialGameServerCommunicator.SetGameCenterAccountConnected(isConnected);
                Complete(completion, isConnected ? AccountConnectionStatus.Connected : AccountConnectionStatus.Disconnected);
            });
        });
    }

    public static void SyncronizeSocialAccountConnection(AppPrefabController controller, Action completion)
    {
        SyncronizeSocialAccountConnection(controller, null, null, completion);
    }

    /// <summary>
    /// ソーシャルアカウントを今のユーザーに連携し、クライアントIDをセーブデータにも保存する
    /// ソーシャルアカウントにログインできない場合は連携済みの状態を解除して completion を呼ぶ
    /// </summary>
    public static void SyncronizeSocialAccountConnection(AppPrefabController controller, AppErrorHandler errorHandler, IResponseValidator responseValidator, Action completion)
    {
        SocialGameServerCommunicator.GetGlobalId(delegate (string _globalId)
        {
            if (string.IsNullOrEmpty(_globalId))
            {
                // Without a global id, the connected flag is cleared and completion runs with no
                // server call.
                SocialGameServerCommunicator.SetGameCenterAccountConnected(false);
                Complete(completion);
                return;
            }

            var request = SocialGameServerCommunicator.CreateTakeOverByGlobalIdRequest(_globalId);
            // errorHandler and responseValidator, both null from the two-argument overload, are
            // handed to CommunicateServer along with the success callback.
            controller.CommunicateServer(request, Loading.LoadingViewType.Mini, delegate (ServerResponse _response)
            {
                // This is set before the reply is inspected, so even a reply that isn't a
                // TakeOverByGlobalIdResponse leaves the flag true.
                SocialGameServerCommunicator.SetGameCenterAccountConnected(true);

                var response = _response as TakeOverByGlobalIdResponse;
                // When the reply has no UserClientRelation, this falls back to the client id
                // AccountService already holds.
                string clientId = response != null && response.UserClientRelation != null
                    ? response.UserClientRelation.ClientId
                    : Service<AccountService>.SharedInstance.ClientID;
                // With no client id there is nothing to save, so completion runs without touching
                // the saved game.
                if (string.IsNullOrEmpty(clientId))
                {
                    Complete(completion);
                    return;
                }
                SocialGameServerCommunicator.WriteToSavedGame(clientId, delegate (bool _isSuccess)
                {
                    Complete(completion);
                });
            }, errorHandler, responseValidator);
        });
    }

    /// <summary>
    /// Null-safe helpers so callers of either flow may pass no completion.
    /// </summary>
    private static void Complete(Action completion)
    {
        if (completion != null)
        {
            completion();
        }
    }

    private static void Complete(Action<AccountConnectionStatus> completion, AccountConnectionStatus status)
    {
        if (completion != null)
        {
            completion(status);
        }
    }
}
