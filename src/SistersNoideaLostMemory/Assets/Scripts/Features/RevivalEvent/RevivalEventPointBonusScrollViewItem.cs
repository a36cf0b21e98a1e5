/*
 * Shows one revival-event point bonus as a list row and lets the player claim it. Initialize
 * stores the user, the bonus, the assets and a callback, then UpdateView sets the button from two
 * per-bonus flags in the user's maps. OnClickReceive sends the claim to the server and, once it
 * answers, locks the button and hands the response and bonus to the callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class RevivalEventPointBonusScrollViewItem : MonoBehaviour
{
    [SerializeField]
    RevivalEventPointBonusViewModel revivalEventPointBonusViewModel;
    [SerializeField]
    NavigationButton receiveButton;
    
    RevivalEventUser revivalEventUser;
    RevivalEventPointBonus revivalEventPointBonus;
    Dictionary<string, Asset> assetDictionary;
    Action<RevivalEventReceivePointBonusResponse, RevivalEventPointBonus> onReceived;

    /// <summary>
    /// True only when the user's achievement map has this bonus's id mapped to true, so a missing
    /// id counts as not achieved. Initialize must run first.
    /// </summary>
    public bool IsAchieved
    {
        get
        {
            var isAchieved = true;
            return this.revivalEventUser.AchievementStatusMap.ContainsKey(this.revivalEventPointBonus.Id) && this.revivalEventUser.AchievementStatusMap[this.revivalEventPointBonus.Id] == isAchieved;
        }
    }
    
    /// <summary>
    /// The same lookup against the received map. It reads only the user given to Initialize, so
    /// after a claim it keeps reporting the earlier state until Initialize runs again.
    /// </summary>
    public bool IsReceived
    {
        get
        {
            var isReceived = true;
            return this.revivalEventUser.ReceivedPointBonusMap.ContainsKey(this.revivalEventPointBonus.Id) && this.revivalEventUser.ReceivedPointBonusMap[this.revivalEventPointBonus.Id] == isReceived;
        }
    }

    public void Initialize(RevivalEventUser revivalEventUser, RevivalEventPointBonus revivalEventPointBonus, Dictionary<string, Asset> assetDictionary, Action<RevivalEventReceivePointBonusResponse, RevivalEventPointBonus> onReceived)
    {
        this.revivalEventUser = revivalEventUser;
        this.revivalEventPointBonus = revivalEventPointBonus;
        this.assetDictionary = assetDictionary;
        this.onReceived = onReceived;
        this.UpdateView();
    }

    void UpdateView()
    {
        if (this.revivalEventPointBonus != null)
        {
            // Every refresh starts from disabled, so only the achieved-but-not-received case ends
            // enabled. An unachieved bonus keeps the disabled button with its label untouched.
            this.receiveButton.DisableButton();
            if (IsAchieved)
            {
                if (this.IsReceived)
                {
                    UIUtil.TrySetText(receiveButton.Label, AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
                    receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
                }
                else
                {
                    UIUtil.TrySetText(receiveButton.Label, AppLocalization.Dictionary.EventReceiveButtonTitle);
                    receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallYellow);
                    receiveButton.EnableButton();
                }
            }
            revivalEventPointBonusViewModel.BindEntityToView(this.assetDictionary, this.revivalEventPointBonus);
        }
    }

    public void OnClickReceive()
    {
        var request = new RevivalEventReceiveBonusRequest(this.revivalEventPointBonus.RevivalEventId, this.revivalEventPointBonus.Id);
        this.ParentController().CommunicateServer(request, response =>
        {
            // Marks the row as received as soon as the server answers, without waiting for the
            // caller to rebuild the list.
            receiveButton.ChangeText(AppLocalization.Dictionary.EventAlreadyReceivedButtonTitle);
            receiveButton.ChangeButtonType(NavigationButton.ButtonType.SmallBlue);
            receiveButton.DisableButton();

            if (onReceived != null)
            {
                var revivalEventPointBonusResponse = response as RevivalEventReceivePointBonusResponse;
                onReceived (revivalEventPointBonusResponse, this.revivalEventPointBonus);
            }
        });
    }
}
