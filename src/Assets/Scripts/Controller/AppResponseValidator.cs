/*
 * Checks the app status code of each server response before ServerCommunicator hands it to the
 * caller. Maintenance and client-update codes relaunch the app. ReplaceController redirects to the
 * controller named in the response, and when the response carries a server message it is shown in
 * a dialog first. These cases return false, so ServerCommunicator drops the response without
 * calling its completion, and every other code returns true.
 */
using GameKit;
using System;

/// <summary>
/// アプリ共通のステータスコードを確認し、必要に応じて再起動や画面遷移を行う
/// </summary>
public class AppResponseValidator : IResponseValidator
{
    public bool Validate(ServerResponse response)
    {
        if (response == null) {
            throw new ArgumentNullException();
        }

        LogUtil.DebugLog("Response App Status Code: " + response.AppStatusCode);

        switch (response.AppStatusCode) {
        case AppStatus.Code.Maintenance:
        case AppStatus.Code.ClientUpdateRequired:
            // メンテナンス中やアップデートが必要な場合はアプリを再起動する
            AppApplication.RelaunchApplication();
            return false;
        case AppStatus.Code.ReplaceController:
            // サーバーから指定された画面へ遷移する
            if (string.IsNullOrEmpty(response.AppMessage)) {
                AppApplication.Redirect(response.AppControllerName, new ControllerParameter(response.AppControllerParams));
            } else {
                Loading.SharedInstance.Initialize();
                AppApplication.RootController.ShowDialogView(response.AppMessage, null, () => {
                    AppApplication.Redirect(response.AppControllerName, new ControllerParameter(response.AppControllerParams));
                }, null, true, false, false);
            }
            return false;
        default:
            return true;
        }
    }
}
