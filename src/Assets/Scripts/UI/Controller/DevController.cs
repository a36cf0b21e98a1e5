/*
 * Developer screen. It loads the current user through a server request and shows it in the view
 * model. It sends update requests that heal AP or LP or overwrite produce points and coins,
 * reloading the view after each reply. After saving money values, it shows a dialog with the
 * values the user service holds after the reply.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameKit;

public class DevController : AppPrefabController
{
    public static string PrefabDirPath { get { return "Prefabs/Dev"; } }
    public static string PrefabName { get { return "DevController"; } }
    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    [SerializeField] private DevViewModel devViewModel;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        var request = new DevRequest();
        CommunicateServerOnWillAppear(request, (serverResponse) => {
            devViewModel.User = Service<UserService>.SharedInstance.User;
            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        ClearTransitionHistory();
        devViewModel.FillOut();
    }

    #region EventAction
    public void OnClickHealAp()
    {
        // The action name alone tells the server what to update; healing sends no values.
        var request = new DevUpdateRequest("heal_ap");
        CommunicateServer(request, (_response) => {
            devViewModel.Reload();
        });
    }

    public void OnClickHealLp()
    {
        var request = new DevUpdateRequest("heal_lp");
        CommunicateServer(request, (_response) => {
            devViewModel.Reload();
        });
    }

    public void OnClickSaveButton()
    {
        User user = devViewModel.GetUserData();
        var values = new Dictionary<string, object>();
        values.Add(DevUpdateRequest.ValueKey.ProducePoint, user.ProducePoint);
        values.Add(DevUpdateRequest.ValueKey.Coin, user.Coin);
        var request = new DevUpdateRequest("update_money", values);
        CommunicateServer(request, (_response) => {
            // user is re-read from the service, so the dialog shows the values as held after the
            // reply rather than the ones entered in the view.
            user = Service<UserService>.SharedInstance.User;
            devViewModel.Reload();
            var messages = new List<string>() {
                string.Format(AppLocalization.Dictionary.DevProducePointConfirmMessage, user.ProducePoint),
                string.Format(AppLocalization.Dictionary.DevCoinConfirmMessage, user.Coin)
            };
            // The two formatted messages are joined with a newline into one dialog text.
            ShowDialogView(string.Join("\n", messages.ToArray()));
        });
    }
    #endregion
}
