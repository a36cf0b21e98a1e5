/*
 * Shows official-site notices as a scrolling list and opens one in an embedded web view. The list
 * items and the web view are set up only after the show tween finishes. Clicking an item records
 * currentInfo, loads its HTML and shows a loading indicator. OnLoadComplete then switches to the
 * detail mode on success, or shows an error dialog otherwise. currentInfo tells the two modes
 * apart: the back key returns from detail to the list and closes the view from the list. Close
 * unregisters the back-key handler and hides the web view.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfoListView : TweenView
{
    [SerializeField]
    ListScrollView scrollView;

    [SerializeField]
    InfoListViewItem scrollViewItemPrefab;

    [SerializeField]
    GameObject listView;

    [SerializeField]
    GameObject detailView;

    [SerializeField]
    BrowserEngine browserEngine;

    [SerializeField]
    UILabel title;

    /// <summary>
    /// Android reports its back key with key code 4.
    /// </summary>
    private static readonly int AndroidBackButtonKeyCode = 4;

    string htmlTemplate;
    OfficialSiteInfo currentInfo;

    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/MyPage/InfoListView");
        }
    }

    public void Initialize(List<OfficialSiteInfo> infos, string htmlTemplate)
    {
        this.htmlTemplate = htmlTemplate;

        OnFinishShowTween = () =>
        {
            SetupInfoListScrollView(infos);

            // The web view stays hidden after loading, because autoShowWhenLoadComplete is off,
            // until ShowInfoDetail calls Show.
            browserEngine.Initialize(Layer.LayerCamera);
            browserEngine.WebView.autoShowWhenLoadComplete = false;
            browserEngine.WebView.OnLoadComplete += OnLoadComplete;
            browserEngine.WebView.backButtonEnable = false;
            browserEngine.WebView.OnReceivedKeyCode += OnReceivedKeyCode;
        };

        GameKit.UIUtil.TrySetActive(listView, true);
        GameKit.UIUtil.TrySetActive(detailView, false);

        GameKit.UIUtil.TrySetText(title, AppLocalization.Dictionary.InfoListViewTitle);


        GameKit.Service<BackKeyService>.SharedInstance.AddViewType(OnBackKey);
    }

    private void SetupInfoListScrollView(List<OfficialSiteInfo> infos)
    {
        var widgets = new List<UIWidget>();
        foreach (var info in infos)
        {
            var item = GameKit.GameObjectUtil.CreateGameObject(scrollViewItemPrefab.gameObject, this.gameObject).GetComponent<InfoListViewItem>();
            item.Initialize(info, (_item) =>
            {
                this.currentInfo = _item.Info;

                // The template is filled with string.Format, taking the title as {0} and the body
                // as {1}, so any other braces in it must be doubled or Format throws.
                var htmlString = string.Format(htmlTemplate, _item.Info.Title, _item.Info.Body);
                // _item.Info is the info this item was built with, so BaseUrl comes from the same
                // entry as the title and body.
                browserEngine.LoadHTMLString(htmlString, info.BaseUrl, true);

                GameKit.SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Mini);
            });

            widgets.Add(item.gameObject.GetComponent<UIWidget>());
        }

        scrollView.Initialize(widgets);
    }

    /// <summary>
    /// 情報の一覧を表示する
    /// </summary>
    public void ShowInfoList()
    {
        browserEngine.WebView.Hide();

        GameKit.UIUtil.TrySetActive(listView, true);
        GameKit.UIUtil.TrySetActive(detailView, false);

        GameKit.UIUtil.TrySetText(title, AppLocalization.Dictionary.InfoListViewTitle);

        // Clearing currentInfo marks list mode for the back-key handlers.
        this.currentInfo = null;
    }

    /// <summary>
    /// 情報の詳細を表示する
    /// </summary>
    private void ShowInfoDetail(OfficialSiteInfo info)
    {
        browserEngine.WebView.Show();

        GameKit.UIUtil.TrySetActive(listView, false);
        GameKit.UIUtil.TrySetActive(detailView, true);

        GameKit.UIUtil.TrySetText(title, info.Title);
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
        GameKit.SingletonGameObject<Loading>.SharedInstance.Hide();

        // On a failed load, or when no item is current, the detail is not shown and errorMessage
        // is displayed instead.
        if (this.currentInfo != null && success)
        {
            ShowInfoDetail(this.currentInfo);
        }
        else
        {
            this.ParentController().ShowDialogView(errorMessage, null);
        }
    }

    void OnReceivedKeyCode(UniWebView webVivew, int keyCode)
    {
        // The web view's own back handling is disabled, so the back key is handled here, and only
        // while a detail is open.
        if (keyCode == AndroidBackButtonKeyCode && this.currentInfo != null)
        {
            ShowInfoList();
            GameKit.Service<BackKeyService>.SharedInstance.AddViewType(OnBackKey);
        }
    }

    /// <summary>
    /// From the list the back key closes the view; from a detail it returns to the list and
    /// registers the handler again.
    /// </summary>
    public void OnBackKey()
    {
        if (this.currentInfo == null)
        {
            this.Close();
        }
        else
        {
            ShowInfoList();
            GameKit.Service<BackKeyService>.SharedInstance.AddViewType(OnBackKey);
        }
    }

    public override void Close()
    {
        GameKit.Service<BackKeyService>.SharedInstance.RemoveViewType(OnBackKey);

        // The web view is hidden only if one exists.
        if (browserEngine.WebView != null)
        {
            browserEngine.WebView.Hide();
        }

        GameKit.UIUtil.TrySetActive(listView, false);
        GameKit.UIUtil.TrySetActive(detailView, false);

        base.Close();
    }
}
