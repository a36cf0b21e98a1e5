/*
 * Daily gift page of a winter collaboration event, where the user picks one card from the event's
 * card presents and receives it. onAppear starts from a gray disabled button with the selector and
 * message hidden, then picks one of three states from the achieved count and IsReceivedToday.
 * SetUpCardWidget fills the selector and preselects the first card, which sets selectedCard.
 * OnClickReceive maps that card back to its present and sends the receive request. On success it
 * switches to the message state and shows a received dialog.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// コラボイベントTOP画像
/// </summary>
public class SpecialWinterFes2017TopController : AppPrefabController
{
    [SerializeField]    private CollaboEventViewModel  viewModel;      // コラボイベントView
    [SerializeField]    private UIWidget               selectorWidget; // 所持カードの画像とリストボタン
    [SerializeField]    private CardViewModel          cardViewModel;  // ランダムで’ギフト’を受け取れる
    [SerializeField]    private PopupCardSelector      cardSelector;   // カードプルダウンリスト
    [SerializeField]    private UILabel                messageLabel;   // ギフトの受け取り状況
    [SerializeField]    private NavigationButton       receiveButton;  // ギフト受け取りボタン

    private CollaboWinterFes2017TopResponse response;
    /// <summary>
    /// Set only by the selector callback. While it is null, OnClickReceive returns at once.
    /// </summary>
    private Card selectedCard = null;


    #region Override
    public static string PrefabDirPath { get { return "Prefabs/Special"; } }
    public static string PrefabName    { get { return "SpecialWinterFes2017TopController"; } }

    protected override string BGMAssetCode { get { return PreloadAssetCodes.BGMMain; } }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        CollaboWinterFes2017TopRequest request = new CollaboWinterFes2017TopRequest();
        CommunicateServerOnWillAppear(request, onSuccess: (ServerResponse _response) =>
        {
            response = _response as CollaboWinterFes2017TopResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, switchCompletion: completion);
    }

    public override void onAppear()
    {
        viewModel.BindEntityToView(response.AssetDictionary, response.CollaboEvent);

        // The gray disabled button is the default; only the not-yet-received branch enables it.
        receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
        receiveButton.DisableButton();
        UIUtil.TrySetActive(selectorWidget, false);
        UIUtil.TrySetActive(messageLabel, false);

        // Achieved count 0 shows the no-presents message. Achieved and already received today
        // shows the received message. Achieved but not yet received shows the selector and a
        // yellow enabled button.
        if (response.CollaboEventUser.AchievementStatusMap.AchievedCount > 0)
        {
            if (response.IsReceivedToday)
            {
                // 受け取り後
                UIUtil.TrySetText(messageLabel, response.ReceivedTodayMessage);
                UIUtil.TrySetActive(messageLabel, true);
            }
            else
            {
                // 受け取り前
                SetUpCardWidget();
                UIUtil.TrySetActive(selectorWidget, true);

                receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
                receiveButton.EnableButton();
            }
        }
        else
        {
            // カードを受け取れない場合
            UIUtil.TrySetText(messageLabel, response.NoReceivablePresentsMessage);
            UIUtil.TrySetActive(messageLabel, true);
        }
    }
    #endregion Override

    /// <summary>
    /// ギフトカードウィジェットの設定
    /// </summary>
    private void SetUpCardWidget()
    {
        // ギフトコンテンツ(カード)一覧リストを生成
        List<Card> cards = new List<Card>();
        // Non-card presents are skipped, so both the selector and receiving cover card presents
        // only.
        foreach (CollaboEventPresent present in response.CollaboEventPresents)
        {
            if (present.Content.ContentType == Content.Type.Card)
            {
                cards.Add(present.Content.Card);
            }
        }

        // カードリスト設定
        cardSelector.Initialize(cards, false, null, response.AssetDictionary, (Card _selected) =>
        {
            // Each selection updates the previewed card and the card that OnClickReceive will
            // send.
            selectedCard = _selected;
            cardViewModel.AssetDictionary = response.AssetDictionary;
            cardViewModel.Card = selectedCard;
        });

        // デフォルト選択(表示順)
        if (cards.Count > 0)
        {
            // Selecting the first card runs the callback above, so selectedCard is set without
            // user input. With no card presents it stays null and pressing the button does
            // nothing.
            cardSelector.Select(cards[0]);
        }
    }

    /// <summary>
    /// [ギフトを受け取る] ボタン押下
    /// </summary>
    public void OnClickReceive()
    {
        // 表示選択されているカードのIDからギフトを取得する
        if (selectedCard == null)
        {
            return;
        }
        CollaboEventPresent selectedPresent = null;
        // The first card present whose card ID matches is used; if none matches, no request is
        // sent.
        foreach(CollaboEventPresent present in response.CollaboEventPresents)
        {
            if (present.Content.ContentType == Content.Type.Card &&
                present.Content.Card.ID == selectedCard.ID)
            {
                selectedPresent = present;
                break;
            }
        }

        if (selectedPresent != null)
        {
            // ギフト受け取りリクエスト
            CollaboEventReceiveBonusRequest request = new CollaboEventReceiveBonusRequest(response.CollaboEvent.Id, selectedPresent.Id);
            CommunicateServer(request, (ServerResponse _response) =>
            {
                // The message is chosen from the achieved count in the receive response, but its
                // texts come from the top response loaded on appear.
                CollaboEventReceiveBonusResponse castResponse = _response as CollaboEventReceiveBonusResponse;

                // ギフトの受け取り状態を表示
                if (castResponse.CollaboEventUser.AchievementStatusMap.AchievedCount > 0)
                {
                    // 受け取り後
                    UIUtil.TrySetText(messageLabel, response.ReceivedTodayMessage);
                }
                else
                {
                    // 受け取りを済ませている場合
                    UIUtil.TrySetText(messageLabel, response.NoReceivablePresentsMessage);
                }

                // Whichever message is chosen, the selector is hidden and the button is grayed and
                // disabled.
                UIUtil.TrySetActive(selectorWidget, false);
                UIUtil.TrySetActive(messageLabel, true);

                receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
                receiveButton.DisableButton();

                // ギフト受け取り成功のダイアログ表示
                // NOTE: LoginBonusは文言を使いまわしたい
                string title = AppLocalization.Dictionary.LoginBonusDialogTitleFormat;
                string message = AppLocalization.Dictionary.LoginBonusDialogMessage;
                // A non-empty AppMessage from the server replaces the default dialog message; the
                // title always stays the default.
                if (!string.IsNullOrEmpty(castResponse.AppMessage))
                {
                    message = castResponse.AppMessage;
                }
                ContentReceivedDialogView view = PresentModalView<ContentReceivedDialogView>(ContentReceivedDialogView.Prefab, useToBack: true, userTouchCollider: true);
                // The dialog shows the content of the present found before the request was sent.
                view.Initialize(response.AssetDictionary, selectedPresent.Content, title, message);
            });
        }
    }
}
