/// <summary>
/// アプリ内ブラウザ(WebView)でページを表示する
/// </summary>
public static class AppBrowser
{
    /// <summary>
    /// 表示中の画面の上にブラウザのViewを開いてURLを読み込む(戻るキーで閉じる)
    /// </summary>
    public static WebView ShowBrowserView(string url, string title)
    {
        var controller = AppApplication.RootController;
        // With no root controller nothing opens and null is returned, so callers must check the
        // result.
        if (controller == null)
        {
            return null;
        }
        var view = controller.PresentModalView<WebView>(WebView.Prefab, true, true);
        // The view is initialised only after it is presented, so the URL loads into a view that
        // already exists.
        view.Initialize(url, title);
        return view;
    }
}
