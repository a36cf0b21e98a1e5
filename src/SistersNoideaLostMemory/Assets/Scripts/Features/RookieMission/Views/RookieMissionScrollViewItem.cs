/*
 * Rookie mission row with a receive button. UpdateView binds the mission to the view model and
 * picks one of three button states from the user's cleared and received maps. OnClickReceive
 * claims the bonus and swaps in the mission, user state and assets from the server response. It
 * then refreshes the row and runs the callback from the confirmation dialog's action.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RookieMissionScrollViewItem : ButtonScrollViewItem
{
    [SerializeField]
    RookieMissionViewModel rookieMissionViewModel;
    [SerializeField]
    UIButton receiveButton;
    [SerializeField]
    UILabel receiveButtonLabel;

    RookieMission mission;
    UserRookieMission userMission;
    Dictionary<string, Asset> assetMap;
    Action callbackAction;

    public RookieMission RookieMission
    {
        get
        {
            // Reads the entity from the view model rather than the mission field, so it is only
            // set once UpdateView has bound it.
            return this.rookieMissionViewModel.Entity;
        }
    }

    public void Initialize(RookieMission mission, UserRookieMission userMission, Dictionary<string, Asset> assetMap, Action callbackAction)
    {
        this.mission = mission;
        this.userMission = userMission;
        this.assetMap = assetMap;
        this.callbackAction = callbackAction;
        this.UpdateView();
    }

    void UpdateView()
    {
        bool isReceived = true;
        this.rookieMissionViewModel.BindEntityToView (this.assetMap, this.mission);
        // Both flags compare against the same true value, and a missing id counts as false. An
        // unknown mission therefore shows the gray not-cleared state.
        var isClearedRookieMissionMap = this.userMission.ClearedRookieMissionMap.ContainsKey (this.mission.Id) && this.userMission.ClearedRookieMissionMap[this.mission.Id] == isReceived;
        var isReceivedRookieMissionBonusMap = this.userMission.ReceivedRookieMissionBonusMap.ContainsKey (this.mission.Id) && this.userMission.ReceivedRookieMissionBonusMap[this.mission.Id] == isReceived;

        NavigationButton navigationButton = this.receiveButton.gameObject.GetComponent<NavigationButton>();
        // Not cleared gives a gray, disabled button. Cleared but not received gives a yellow,
        // enabled button. Cleared and received gives a blue, disabled button.
        if (isClearedRookieMissionMap) {
            if (isReceivedRookieMissionBonusMap) {
                UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionReceived);
                this.receiveButton.isEnabled = false;
                navigationButton.ChangeButtonType (NavigationButton.ButtonType.SmallBlue);
            } else {
                UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionReceive);
                this.receiveButton.isEnabled = true;
                navigationButton.ChangeButtonType (NavigationButton.ButtonType.SmallYellow);
            }
        } else {
            UIUtil.TrySetText(this.receiveButtonLabel, AppLocalization.Dictionary.RookieMissionNotCleared);
            this.receiveButton.isEnabled = false;
            navigationButton.ChangeButtonType (NavigationButton.ButtonType.SmallGray);
        }
    }
    public void OnClickReceive()
    {
        var request = new RookieMissionsReceiveBonusRequest(this.mission.Id);
        this.ParentController().CommunicateServer(request, response =>
        {
            var receiveResponse = response as RookieMissionsReceiveBonusResponse;
            // Replaces the stored state with the server's copy, so the next UpdateView shows the
            // received state.
            this.mission = receiveResponse.RookieMission;
            this.userMission = receiveResponse.UserRookieMission;
            this.assetMap = receiveResponse.AssetDictionary;

            this.ParentController().ShowDialogView(AppLocalization.Dictionary.RookieMissionSendPresentListMessage, null, () =>
            {
                // The refresh and the callback run inside the action handed to the dialog, not
                // directly after the response.
                this.UpdateView();
                if (this.callbackAction != null) {
                    this.callbackAction.Invoke ();
                }
            }, keyMapList:null, enableDialogMessage:true, enableBetweenMessage:false, enableOtherMessage:false);
            // The plugin call sends the fixed event value with the user's id each time a claim
            // finishes while the user's IsHalfRookieMissionReceived flag is true.
            if (GameKit.Service<UserService>.SharedInstance.User.IsHalfRookieMissionReceived) {
                FoxPlugin.sendLtv(7487, Service<UserService>.SharedInstance.User.Id);
            }
        });
    }
}
