/*
 * Offers the ways to refill AP or LP before moving on: one row for each owned item that matches
 * the recovery type, then a row that pays coins. Initialize stores the destination name, recovery
 * type, preference key and go action, reads the saved skip-confirmation flag and builds the rows.
 * Each row's tap saves the checkbox state and calls UseItem or UseCoin. Those build a message,
 * optionally ask for confirmation and send the server request. They then close this view and call
 * the go action only when the amount used reaches the row's required count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GameKit;
using UnityEngine;

/// <summary>
/// [ビュー] 回復アイテムを使って遷移するビュー
/// </summary>
public class RecoverAndGoView : TweenView
{
    /// <summary>
    /// プレハブ
    /// </summary>
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Item/RecoverAndGoView"); } }

    #region コンポーネント参照

    /// <summary>
    /// [UIL] タイトル
    /// </summary>
    [SerializeField]
    private UILabel title;

    /// <summary>
    /// [スクロールビュー]
    /// </summary>
    [SerializeField]
    private ListScrollView scrollView;

    /// <summary>
    /// [スクロールビューアイテム] 回復アイテムを使うアイテムのプレハブ
    /// </summary>
    [SerializeField]
    private ItemConsumeAndGoScrollViewItem itemConsumeAndGoScrollViewItemPrefab;

    /// <summary>
    /// [スクロールビューアイテム] ゴールドを回復アイテムとして使うアイテムのプレハブ
    /// </summary>
    [SerializeField]
    private CoinUseAsItemAndGoScrollViewItem coinUseAsItemAndGoScrollViewItemPrefab;

    /// <summary>
    /// [チェックボックス] 再度表示しないチェックボックス
    /// </summary>
    [SerializeField]
    private CheckBox withoutConfirmCheckBox;

    #endregion

    #region プロパティ

    /// <summary>
    /// 遷移先の名称
    /// </summary>
    private string goName;

    /// <summary>
    /// 回復タイプ
    /// </summary>
    private Item.RecoverType recoverType;

    /// <summary>
    /// 再度表示しない状態を保存するためのキー
    /// </summary>
    private string withoutConfirmPrefKey;

    /// <summary>
    /// [アクション] 次へ進んだ時
    /// </summary>
    private Action onGo;

    #endregion

    #region 初期化

    /// <summary>
    /// 初期化を行います
    /// </summary>
    /// <param name="title">タイトル</param>
    /// <param name="goButtonText">次へ進むボタンのテキスト</param>
    /// <param name="goName">アニメーション表示名</param>
    /// <param name="recoverType">回復タイプ</param>
    /// <param name="recoveryValue">回復値</param>
    /// <param name="userItems">保有アイテムリスト</param>
    /// <param name="withoutConfirmPrefKey">再度表示しない状態を保存するためのキー</param>
    /// <param name="onGo">次へ進んだ時</param>
    public void Initialize(string title, string goButtonText, string goName, Item.RecoverType recoverType, int recoveryValue, List<UserItem> userItems, string withoutConfirmPrefKey, Action onGo)
    {
        UIUtil.TrySetText(this.title, title);

        this.goName = goName;
        this.recoverType = recoverType;
        this.withoutConfirmPrefKey = withoutConfirmPrefKey;
        // These four fields are read later by UseItem and UseCoin, so Initialize must run before
        // any row is tapped.
        this.onGo = onGo;

        // The saved flag seeds the checkbox; when it is checked, UseItem and UseCoin skip their
        // confirmation dialog.
        bool withoutConfirm = PrefUtil.GetBool(withoutConfirmPrefKey, false);
        withoutConfirmCheckBox.Initialize(withoutConfirm, null);

        // 本来回復できる量・回復に必要なアイテムの個数
        var recoverableValue = 0;
        var requiredCount = 0;
        // recoverableValue is the gap to the maximum, e.g. MaxAp 100 with 40 current gives 60.
        // requiredCount is fixed at 5 for AP and taken from recoveryValue for LP; any other
        // recovery type leaves both at 0.
        switch (recoverType)
        {
            case Item.RecoverType.Ap:
                recoverableValue = Service<UserService>.SharedInstance.User.MaxAp - Service<UserService>.SharedInstance.User.ComputeCurrentAp();
                requiredCount = 5;
                break;
            case Item.RecoverType.Lp:
                recoverableValue = Service<UserService>.SharedInstance.User.MaxLp - Service<UserService>.SharedInstance.User.ComputeCurrentLp();
                requiredCount = recoveryValue;
                break;
        }

        var views = new List<UIWidget>();

        // リストにアイテムを追加します
        foreach (var userItem in userItems)
        {
            // 選択したタイプの回復アイテムかどうか
            if (userItem.ItemsCount > 0 && userItem.Item.IsMatchedRecoverType(recoverType))
            {
                // Each item row needs 1 unit by default, so a non-small item reaches its threshold
                // with any use count of 1 or more.
                var requiredItemCount = 1;

                if (Item.LpRecoverSmallItemIds.Contains(userItem.ItemId))
                {
                    // 回快値が必要なアイテムのみ変更する
                    requiredItemCount = recoveryValue;
                }

                // ビューを生成
                var view = CreateItemConsumeScrollViewItem(goButtonText, userItem, recoverableValue, requiredItemCount);
                // The scroll view takes the row's widget, not the row component.
                var widget = view.GetComponent<UIWidget>();
                views.Add(widget);
            }
        }

        // Ap/Lpは、ゴールドを使用した回復もできる
        CoinUseAsItemAndGoScrollViewItem coinUseView = CreateCoinUseAsItemScrollViewItem(goButtonText, recoverType, recoverableValue, requiredCount);
        // The coin row is appended after all item rows whether or not any item matched, so the
        // list always has at least this row. It gets the view-level requiredCount, not the
        // per-item one.
        UIWidget coinUseWidget = coinUseView.GetComponent<UIWidget>();
        views.Add(coinUseWidget);

        // Rows appear in the order they were collected: matching items in userItems order, then
        // coins.
        scrollView.Initialize(views, null);
    }

    /// <summary>
    /// アイテムを消費するスクロールビューアイテムを生成します
    /// </summary>
    /// <param name="goButtonText">次へ進むボタンのテキスト</param>
    /// <param name="userItem">アイテム</param>
    /// <param name="recoverableValue">回復値</param>
    /// <param name="requiredCount">対象アイテムの回復に必要な数</param>
    /// <returns>スクロールビューアイテム</returns>
    private ItemConsumeAndGoScrollViewItem CreateItemConsumeScrollViewItem(string goButtonText, UserItem userItem, int recoverableValue, int requiredCount)
    {
        // Instantiated as a child of the scroll view so the row sits inside the list.
        GameObject gameObject = GameObjectUtil.CreateGameObject(itemConsumeAndGoScrollViewItemPrefab.gameObject, scrollView.gameObject);
        ItemConsumeAndGoScrollViewItem scrollViewItem = gameObject.GetComponent<ItemConsumeAndGoScrollViewItem>();
        // The tap handler writes the checkbox state under the preference key before UseItem runs,
        // so the skip choice is saved even if the dialog is then cancelled. requiredCount here is
        // the per-item value captured from Initialize.
        scrollViewItem.Initialize(userItem, recoverableValue, requiredCount, goButtonText, (_userItem, _useCount) =>
        {
            PrefUtil.SetBool(withoutConfirmPrefKey, withoutConfirmCheckBox.Checked);
            UseItem(_userItem, requiredCount, _useCount);
        });

        return scrollViewItem;
    }

    /// <summary>
    /// ゴールドを消費するスクロールビューアイテムを生成します
    /// </summary>
    /// <param name="goButtonText">次へ進むボタンのテキスト</param>
    /// <param name="recoverType">回復タイプ</param>
    /// <param name="recoverableValue">回復値</param>
    /// <param name="requiredCount">対象アイテムの回復に必要な数</param>
    /// <returns>スクロールビューアイテム</returns>
    private CoinUseAsItemAndGoScrollViewItem CreateCoinUseAsItemScrollViewItem(string goButtonText, Item.RecoverType recoverType, int recoverableValue, int requiredCount)
    {
        GameObject gameObject = GameObjectUtil.CreateGameObject(coinUseAsItemAndGoScrollViewItemPrefab.gameObject, scrollView.gameObject);
        CoinUseAsItemAndGoScrollViewItem scrollViewItem = gameObject.GetComponent<CoinUseAsItemAndGoScrollViewItem>();
        // Same flow as the item rows: save the checkbox state, then call UseCoin with the
        // view-level requiredCount.
        scrollViewItem.Initialize(recoverType, recoverableValue, requiredCount, goButtonText, (_recoverType, _useCount) =>
        {
            PrefUtil.SetBool(withoutConfirmPrefKey, withoutConfirmCheckBox.Checked);
            UseCoin(_recoverType, requiredCount, _useCount);
        });

        return scrollViewItem;
    }

    /// <summary>
    /// 回復アイテム使う
    /// </summary>
    /// <param name="userItem">ユーザー所持アイテム</param>
    /// <param name="requiredCount">必要個数</param>
    /// <param name="useCount">アイテム利用数</param>
    private void UseItem(UserItem userItem, int requiredCount, int useCount)
    {
        Item item = userItem.Item;

        string itemNameText = string.Empty;
        string itemMessage = string.Empty;
        // Picks the resource name and the detail text. Small LP items put the use count into the
        // detail text, while AP and other LP items use the full-recovery wording.
        switch (recoverType)
        {
            case Item.RecoverType.Ap:
                itemNameText = AppLocalization.Dictionary.AP;
                itemMessage = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverAp;
                break;
            case Item.RecoverType.Lp:
                itemNameText = AppLocalization.Dictionary.LP;
                if (Item.LpRecoverSmallItemIds.Contains(item.Id))
                {
                    itemMessage = string.Format(AppLocalization.Dictionary.ItemUseConfirmMessageSmallRecoverFormat, useCount);
                }
                else
                {
                    itemMessage = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverLp;
                }
                break;
        }

        string message = string.Format(AppLocalization.Dictionary.ItemUseConfirmMessageFormat,
            item.Name,
            useCount + item.Suffix,
            itemNameText,
            itemMessage);

        // Reaching the required count switches to the message that also names the destination.
        // Example: a small LP item with required count 3 gives the plain message for 2 uses and
        // the go message for 3.
        if (useCount >= requiredCount)
        {
            message = string.Format(AppLocalization.Dictionary.ItemUseAndGoConfirmMessageFormat,
            item.Name,
            useCount + item.Suffix,
            itemNameText,
            itemMessage,
            goName);
        }

        // The chain is tied to this view's game object. Without the skip flag its first step is
        // the dialog: handing _completion to it lets the chain advance. The other handler disables
        // and destroys the chain, so the consume request is never sent.
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        if (!withoutConfirmCheckBox.Checked)
        {
            actionChain.Add(_completion =>
            {
                this.ParentController().ShowDialogView(message,
                    null,
                    _completion,
                    () =>
                    {
                        actionChain.Disable();
                        Destroy(actionChain);
                    },
                    false,
                    false,
                    false);
            });
        }
        // After the server answers, this view closes first, and the go action runs only for a use
        // count at or above requiredCount; a smaller use only closes the view.
        actionChain.Add(() =>
        {
            var request = new UserItemConsumeRequest(item.Id, useCount);
            this.ParentController().CommunicateServer(request, (_response) =>
            {
                Close();
                if ((useCount >= requiredCount) && (onGo != null))
                {
                    onGo();
                }
            });
        });
        // Nothing above runs until Execute starts the chain.
        actionChain.Execute();
    }

    /// <summary>
    /// ゴールドを使う
    /// </summary>
    /// <param name="recoverType">回復タイプ</param>
    /// <param name="requiredCount">必要個数</param>
    /// <param name="useCount">アイテム利用数</param>
    private void UseCoin(Item.RecoverType recoverType, int requiredCount, int useCount)
    {
        ServerRequest request = null;

        string itemNameText = string.Empty;
        string itemMessage = string.Empty;
        // The request is chosen together with the text: AP uses a request without arguments, while
        // LP passes the use count.
        switch (recoverType)
        {
            case Item.RecoverType.Ap:
                itemNameText = AppLocalization.Dictionary.AP;
                itemMessage = AppLocalization.Dictionary.ItemUseConfirmMessageFullRecoverAp;
                request = new RecoverApRequest();
                break;
            case Item.RecoverType.Lp:
                itemNameText = AppLocalization.Dictionary.LP;
                itemMessage = string.Format(AppLocalization.Dictionary.ItemUseConfirmMessageSmallRecoverFormat, useCount);
                request = new RecoverLpRequest(useCount);
                break;
        }

        // Coin payments show the coin name and the count formatted as a coin amount, in place of
        // an item name and suffix.
        string message = string.Format(AppLocalization.Dictionary.ItemUseConfirmMessageFormat,
            AppLocalization.Dictionary.Coin,
            string.Format(AppLocalization.Dictionary.ItemRecoverCoinCountFormat, useCount),
            itemNameText,
            itemMessage);

        // Same threshold as UseItem: at or above requiredCount the message names the destination,
        // and onGo runs after the response.
        if (useCount >= requiredCount)
        {
            message = string.Format(AppLocalization.Dictionary.ItemUseAndGoConfirmMessageFormat,
            AppLocalization.Dictionary.Coin,
            string.Format(AppLocalization.Dictionary.ItemRecoverCoinCountFormat, useCount),
            itemNameText,
            itemMessage,
            goName);
        }

        // Confirmation and cancel work as in UseItem; cancelling stops the chain before the
        // recovery request is sent.
        ActionChainManager actionChain = ActionChainManager.Create(gameObject);
        if (!withoutConfirmCheckBox.Checked)
        {
            actionChain.Add(_completion =>
            {
                this.ParentController().ShowDialogView(message,
                    null,
                    _completion,
                    () =>
                    {
                        actionChain.Disable();
                        Destroy(actionChain);
                    },
                    false,
                    false,
                    false);
            });
        }
        actionChain.Add(() =>
        {
            this.ParentController().CommunicateServer(request, (_response) =>
            {
                // Closes before calling onGo, matching UseItem.
                Close();
                if ((useCount >= requiredCount) && (onGo != null))
                {
                    onGo();
                }
            });
        });
        actionChain.Execute();
    }

    #endregion
}
