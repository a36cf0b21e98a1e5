/*
 * Modal list of presents in three tabs: all, without expiry and with expiry. Each tab uses the
 * widget, scroll view and scroll bar whose list index equals the enum value. Initialize groups the
 * presents and hides every tab, but the scroll items are built only after the show tween ends.
 * Receiving one present, or every present in the current tab, goes through the server. Each
 * response regroups the presents, rebuilds every scroll view, restores the current tab's saved
 * scroll position and reapplies that tab. A response with received items and expired items offers
 * to resend the request with its flag set to true, and a response with none shows a message that
 * closes the view.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class PresentListView : TweenView
{
    /// <summary>
    /// The values double as indices into segments, listScrollViews and scrollBars and as the
    /// segmented bar's tab index, so those lists must be ordered 0, 1, 2 to match.
    /// </summary>
    enum SegmentType
    {
        All = 0,
        HasNoExpirationDate = 1,
        HasExpirationDate = 2,
    }

    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/MyPage/PresentListView"); } }

    [SerializeField]
    SegmentedBar segmentedBar;

    [SerializeField]
    List<UIWidget> segments;

    [SerializeField]
    List<ListScrollView> listScrollViews;

    [SerializeField]
    List<UIScrollBar> scrollBars;

    [SerializeField]
    PresentScrollViewItem scrollViewItemPrefab;

    [SerializeField]
    NavigationButton receiveButton;

    [SerializeField]
    UILabel noPresentToReceive;

    /// <summary>
    /// Rebuilt from every server response: All holds the response list itself, and the other two
    /// entries split it.
    /// </summary>
    Dictionary<SegmentType, List<Present>> presentsMapEachSegmentTypes;
    Dictionary<string, Asset> assets;

    Action<int> onReceivePresent;

    /// <summary>
    /// Id of the present picked for a single receive, or null for a bulk receive. The expired-item
    /// retry uses it to choose which request to resend.
    /// </summary>
    string currentPresentId;

    SegmentType currentSegmentType;
    /// <summary>
    /// Scroll bar value saved when a receive starts, so the rebuilt current tab can return to it.
    /// SetupScrollViews applies it and then clears it.
    /// </summary>
    float? currentSegmentLastScrollPosition;

    public void Initialize(PresentListResponse response, Action<int> onReceivePresent)
    {
        // プレゼント種別ごとにプレゼントを保存
        this.SetPresentsMapEachSegmentTypes(response.Presents);

        this.assets = response.AssetDictionary;
        this.onReceivePresent = onReceivePresent;

        // セグメントバーの設定
        segmentedBar.Initialize((int _index) =>
        {
            this.ChangeSegment((SegmentType)_index);
        });
        // Selects the first tab immediately, and the tween-end handler below selects the current
        // tab again once the items exist.
        segmentedBar.ChangeSegment(0);

        // セグメント配下を全てnon-active化
        foreach (var segment in segments)
        {
            UIUtil.TrySetActive(segment, false);
        }

        // Scroll items are built only after the show tween finishes, and the current tab is then
        // selected again over the new items.
        this.OnFinishShowTween = () =>
        {
            this.SetupScrollViews();
            segmentedBar.ChangeSegment((int)currentSegmentType);
        };
    }

    // プレゼント種別ごとにプレゼントを保存
    private void SetPresentsMapEachSegmentTypes(List<Present> presents)
    {
        if (this.presentsMapEachSegmentTypes == null)
        {
            this.presentsMapEachSegmentTypes = new Dictionary<SegmentType, List<Present>>();
        }

        this.presentsMapEachSegmentTypes[SegmentType.All] = presents;
        var noExpirationItems = new List<Present>();
        var expirationItems = new List<Present>();

        foreach (var present in presents)
        {
            // Only item contents can count as expiring, and every other content type goes into the
            // no-expiry list, so each present lands in exactly one of the two lists.
            if (present.Content.ContentType == Content.Type.Item && present.Content.Item.HasExpirationDate())
            {
                expirationItems.Add(present);
            }
            else
            {
                noExpirationItems.Add(present);
            }
        }

        this.presentsMapEachSegmentTypes[SegmentType.HasNoExpirationDate] = noExpirationItems;
        this.presentsMapEachSegmentTypes[SegmentType.HasExpirationDate] = expirationItems;
    }

    private void ChangeSegment(SegmentType segmentType)
    {
        this.currentSegmentType = segmentType;

        // ボタンの初期化
        UIUtil.TrySetActive(noPresentToReceive, true);
        // The empty state is the default: the message is shown and the receive button is gray and
        // disabled. Only a selected tab that has presents overrides this in the loop below.
        receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicGray);
        receiveButton.DisableButton();

        //--セグメントの表示
        foreach (SegmentType index in Enum.GetValues(typeof(SegmentType)))
        {
            // Each tab is hidden first, and indexing by enum value throws if segments has fewer
            // than three entries.
            var segment = this.segments[(int)index];
            UIUtil.TrySetActive(segment, false);

            // 選択中のSegmentTypeかつプレゼントが空じゃない場合active化
            if (index == currentSegmentType && this.presentsMapEachSegmentTypes[index].Count > 0)
            {
                UIUtil.TrySetActive(segment, true);
                UIUtil.TrySetActive(noPresentToReceive, false);
                receiveButton.ChangeButtonType(NavigationButton.ButtonType.BasicYellow);
                receiveButton.EnableButton();
            }
        }
    }

    // スクロールビュー設定
    private void SetupScrollViews()
    {
        // All three tabs are rebuilt on every call, not only the visible one, because a receive
        // can change the contents of each.
        foreach (SegmentType segmentType in Enum.GetValues(typeof(SegmentType)))
        {
            var presentWidgets = new List<UIWidget>();
            foreach (var present in presentsMapEachSegmentTypes[segmentType])
            {
                var item = this.CreatePresentListItem(present);
                var widget = item.GetComponent<UIWidget>();
                presentWidgets.Add(widget);
            }
            this.listScrollViews[(int)segmentType].Initialize(presentWidgets, null);

            // The saved value goes only to the current tab's bar. For example, 0.6 saved on the
            // expiry tab is applied only if that tab is still current.
            if (this.currentSegmentLastScrollPosition != null && segmentType == this.currentSegmentType)
            {
                this.scrollBars[(int)segmentType].value = this.currentSegmentLastScrollPosition.Value;
            }
        }
        // Cleared after use so that a later rebuild without a new receive does not apply an old
        // position again.
        this.currentSegmentLastScrollPosition = null;
    }

    private PresentScrollViewItem CreatePresentListItem(Present present)
    {
        var presentScrollViewItemPrefab = this.scrollViewItemPrefab.gameObject;
        var gameObject = GameObjectUtil.CreateGameObject(presentScrollViewItemPrefab, this.gameObject);

        var presentScrollViewModel = ComponentUtil.GetComponent<PresentViewModel>(gameObject);
        presentScrollViewModel.SetPresentAndAssetDictionary(present, this.assets);

        PresentScrollViewItem item = gameObject.GetComponent<PresentScrollViewItem>();
        // Clicking an item's receive button records its present id, sends a single-present request
        // with the flag false, and saves the current tab's scroll position. The same handler is
        // passed for both response arguments.
        item.Initialize((_presentListItem) =>
        {
            var presentViewModel = _presentListItem.GetComponent<PresentViewModel>();
            currentPresentId = presentViewModel.Present.Id;
            var request = new PresentReceiveRequest(currentPresentId, false);
            this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, this.OnPresentReceiveResponse, null, this.OnPresentReceiveResponse);
            this.currentSegmentLastScrollPosition = this.scrollBars[(int)this.currentSegmentType].value;
        });
        return item;
    }

    public void OnClickReceiveAll()
    {
        // Starts as a bulk request with the receive-all confirmation text. The switch below
        // narrows the receive type and the text for the two filtered tabs, and the All tab keeps
        // the defaults.
        var request = new PresentReceiveRequest(1, false);
        var confimText = AppLocalization.Dictionary.PresentReceiveAllConfirm;

        switch (this.currentSegmentType)
        {
        case SegmentType.HasNoExpirationDate:
            request.receiveType = Present.ReceiveType.OnlyNoExpiry;
            confimText = AppLocalization.Dictionary.PresentReceiveOnlyNoExpiryConfirm;
            break;
        case SegmentType.HasExpirationDate:
            request.receiveType = Present.ReceiveType.OnlyExpiry;
            confimText = AppLocalization.Dictionary.PresentReceiveOnlyExpiryConfirm;
            break;
        }

        this.ParentController().ShowDialogView(confimText, null, () =>
        {
            // 全部を選択した時には選択されたぷれぜんとがないから、nullをする。
            currentPresentId = null;
            // The request is sent only from the dialog's accept action. currentPresentId is nulled
            // first, so an expired-item retry resends a bulk request.
            this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, this.OnPresentReceiveResponse, null, this.OnPresentReceiveResponse);
        }, null, true, true, true);

        // The position is saved when the dialog opens, whether or not the user then accepts.
        this.currentSegmentLastScrollPosition = this.scrollBars[(int)this.currentSegmentType].value;
    }

    private void OnPresentReceiveResponse(ServerResponse response)
    {
        var presentReceiveResponse = response as PresentReceiveResponse;
        // Count chooses the branch below: a value above zero may lead to the expired-item prompt,
        // and zero or less shows the final message and closes the view.
        var receiveCount = presentReceiveResponse.Count;

        // Runs before the rebuild and has no null check, so Initialize must supply the callback.
        this.onReceivePresent(receiveCount);

        this.SetPresentsMapEachSegmentTypes(presentReceiveResponse.Presents);

        this.SetupScrollViews();
        // Reapplies tab visibility and the receive button state to the new lists.
        this.ChangeSegment(this.currentSegmentType);

        //-- 受け取ったプレゼント個数によって処理を変える
        if (receiveCount > 0)
        {
            //-- 受け取ったプレゼントが0より大きいかつ期限切れのプレゼントだったら確認ダイアログを表示する。
            if (presentReceiveResponse.HasExpiredItem)
            {
                // Accepting resends the request with its flag set to true. If one present was
                // picked, the request uses its id; otherwise it is a bulk request narrowed by the
                // current tab, as in OnClickReceiveAll.
                this.ParentController().ShowDialogView(presentReceiveResponse.AppMessage, null, () =>
                {
                    if (currentPresentId != null)
                    {
                        var request = new PresentReceiveRequest(currentPresentId, true);
                        this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, this.OnPresentReceiveResponse, null, this.OnPresentReceiveResponse);
                    }
                    else
                    {
                        var request = new PresentReceiveRequest(1, true);
                        switch (this.currentSegmentType)
                        {
                        case SegmentType.HasNoExpirationDate:
                            request.receiveType = Present.ReceiveType.OnlyNoExpiry;
                            break;
                        case SegmentType.HasExpirationDate:
                            request.receiveType = Present.ReceiveType.OnlyExpiry;
                            break;
                        }
                        this.ParentController().CommunicateServer(request, Loading.LoadingViewType.Normal, this.OnPresentReceiveResponse, null, this.OnPresentReceiveResponse);
                    }
                    this.currentSegmentLastScrollPosition = this.scrollBars[(int)this.currentSegmentType].value;
                }, null, true, true, false);
            }
            // When presents were received and no expired item is reported, the view simply stays
            // on the rebuilt list.
            return;
        }
        else
        {
            // Closing this message dialog also closes the present list.
            var dialog = this.ParentController().ShowDialogView(AppLocalization.Dictionary.PresentReceiveAllDialogMessage, null, null, null, true, false, true);
            dialog.AddOnCloseDelegate((_obj) =>
            {
                this.Close();
            });
        }
    }
}
