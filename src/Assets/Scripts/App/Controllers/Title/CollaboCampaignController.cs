/*
 * Shows a collaboration campaign and lets the player claim its bonus once the partner app is
 * installed. onWillAppear fetches the campaign and the player's campaign record and binds the
 * view. onAppear sets the buttons according to whether the partner app is installed and whether
 * that record exists. A claim sends a request only when no record exists and the app is installed;
 * it then stores the returned record and disables the button.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class CollaboCampaignController : AppPrefabController
{
    [SerializeField]
private CollaboCampaignViewModel  viewModel;
[SerializeField]
private NavigationButton  installButton;
[SerializeField]
private NavigationButton  receiveBonusButton;

    public class ParameterKey
    {
        public static readonly string CollaboCampaignId = "CollaboCampaignId";
    }

    private int collaboCampaignId;
    private Dictionary<string, Asset> assetDictionary;
    private CollaboCampaign collaboCampaign;
    /// <summary>
    /// A non-null value means the bonus has already been received; both onAppear and
    /// onClickReceiveBonus check it.
    /// </summary>
    private CollaboCampaignUser collaboCampaignUser;

    public static string PrefabDirPath { get { return "Prefabs/Campaign"; } }
    public static string PrefabName { get { return "CollaboCampaignController"; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        collaboCampaignId = controllerParameter.GetValue<int>(ParameterKey.CollaboCampaignId);

        var request = new CollaboCampaignRequest(collaboCampaignId);
        CommunicateServerOnWillAppear(request, _response =>
        {
            var response = _response as CollaboCampaignResponse;
            collaboCampaign = response.CollaboCampaign;
            collaboCampaignUser = response.CollaboCampaignUser;
            viewModel.BindEntityToView(response.AssetDictionary, collaboCampaign);

            completion(ControllerTransitionStatus.Completed);
        }, completion);
    }

    public override void onAppear()
    {
        // コラボアプリがインストールされているか
        if (NativeUtil.CheckInstalled(collaboCampaign.UrlSchema, collaboCampaign.PackageName))
        {
            installButton.ChangeText(AppLocalization.Dictionary.CollaboOpenStore);
        }
        else
        {
            // ボーナスを受け取るボタンを押下不可にする
            receiveBonusButton.DisableButton();
            receiveBonusButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
        }

        // This runs after the install check, so an existing record always leaves the button
        // disabled with the already-received text.
        if (collaboCampaignUser != null)
        {
            SetDisabledReceiveBonusButton();
        }
    }

    private void SetDisabledReceiveBonusButton()
    {
        receiveBonusButton.DisableButton();
        receiveBonusButton.ChangeButtonType(NavigationButton.ButtonType.SquareGray);
        receiveBonusButton.ChangeText(AppLocalization.Dictionary.CollaboBonusAlreadyReceivedMessage);
    }

#region Button Event Handler

    public void OnClickCollaboApplicationDownload()
    {
        Service<BrowserService>.SharedInstance.OpenURL(collaboCampaign.GooglePlayUrl);
    }

    public void onClickReceiveBonus()
    {
        // Every branch shows a dialog, with the Info text as its second argument.
        string message;
        if (collaboCampaignUser != null)
        {
            message = AppLocalization.Dictionary.Info;
            // すでにプレゼントを受け取っている場合
            ShowDialogView(AppLocalization.Dictionary.CollaboBonusAlreadyReceivedMessage, message);
            return;
        }

        // コラボアプリケーションがインストールされているかチェック
        if (NativeUtil.CheckInstalled(collaboCampaign.UrlSchema, collaboCampaign.PackageName))
        {
            // インストールされていたらサーバーにリクエスト
            var request = new CollaboCampaignReceiveBonusRequest(collaboCampaignId);
            // The returned record is stored, so a second tap takes the already-received branch
            // without contacting the server.
            CommunicateServer(request, _response =>
            {
                var response = _response as CollaboCampaignReceiveBonusResponse;
                collaboCampaignUser = response.CollaboCampaignUser;
                // ボーナスを受け取ったらボタンを押下不可にする
                SetDisabledReceiveBonusButton();

                message = AppLocalization.Dictionary.Info;
                ShowDialogView(AppLocalization.Dictionary.CollaboBonusSendToPresentBoxMessage, message);
            });
            return;
        }

        // アプリがインストールされていない場合
        message = AppLocalization.Dictionary.Info;
        ShowDialogView(AppLocalization.Dictionary.CollaboApplicationYetInstallMessage, message);
    }

#endregion

}
