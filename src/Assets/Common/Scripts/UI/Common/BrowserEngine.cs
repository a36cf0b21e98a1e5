/*
 * Places a UniWebView over the screen area of an NGUI widget on the same object. Initialize stores
 * the layer camera and fetches the web view. Before a URL load, and optionally before an HTML
 * load, the widget's corners are projected to screen space and turned into edge insets.
 */
using UnityEngine;

/// <summary>
/// UniWebView をNGUIのウィジェットの範囲に表示するためのラッパー
/// Initialize でレイヤーのカメラを受け取り、ウィジェットの四隅から表示範囲(余白)を計算する
/// </summary>
public class BrowserEngine : MonoBehaviour
{
    /// <summary>
    /// The camera that renders the widget; without it insets cannot be computed and are left
    /// unchanged.
    /// </summary>
    private Camera layerCamera;
    private UniWebView webView;

    public UniWebView WebView
    {
        get { return webView; }
    }

    public void Initialize(Camera layerCamera)
    {
        this.layerCamera = layerCamera;
        if (webView == null)
        {
            webView = ComponentUtil.GetComponent<UniWebView>(gameObject);
            // The page shows by itself once loading completes, with no separate Show call here.
            webView.autoShowWhenLoadComplete = true;
        }
        UpdateInsets();
    }

    /// <summary>
    /// URLのページを読み込む
    /// </summary>
    public void LoadURL(string url)
    {
        if (webView == null)
        {
            // Lazy set-up reuses whatever camera was stored, which may be null if Initialize was
            // never called.
            Initialize(layerCamera);
        }
        // Insets are recomputed on every URL load so a moved or resized widget is followed.
        UpdateInsets();
        webView.url = url;
        webView.Load();
    }

    /// <summary>
    /// HTML文字列を読み込む(相対リンクは baseUrl から解決する)
    /// </summary>
    public void LoadHTMLString(string htmlString, string baseUrl, bool updateInsets)
    {
        if (webView == null)
        {
            Initialize(layerCamera);
        }
        // Callers may skip recomputing insets when the layout is known not to have changed.
        if (updateInsets)
        {
            UpdateInsets();
        }
        webView.LoadHTMLString(htmlString, baseUrl);
    }

    private void OnDestroy()
    {
        if (webView != null)
        {
            // The web view is hidden when this component goes away.
            webView.Hide();
        }
    }

    // ウィジェットのスクリーン上の範囲を、画面端からの余白にする
    private void UpdateInsets()
    {
        var widget = GetComponent<UIWidget>();
        if (webView == null || widget == null || layerCamera == null)
        {
            return;
        }
        // Corner 0 and corner 2 are used as opposite corners, taken as lower-left and upper-right
        // in screen space.
        Vector3[] corners = widget.worldCorners;
        if (corners == null || corners.Length < 3)
        {
            return;
        }
        Vector3 start = layerCamera.WorldToScreenPoint(corners[0]);
        Vector3 end = layerCamera.WorldToScreenPoint(corners[2]);
        // Screen y grows upward, so the top inset is the screen height minus the upper edge. On a
        // 1080x1920 screen, a widget spanning x 100 to 980 and y 200 to 1700 gives top 220, left
        // 100, bottom 200, right 100. Max(0) clamps widgets that extend past the screen.
        webView.insets = new UniWebViewEdgeInsets(
            Mathf.Max(0, (int)(Screen.height - end.y)),
            Mathf.Max(0, (int)start.x),
            Mathf.Max(0, (int)start.y),
            Mathf.Max(0, (int)(Screen.width - end.x)));
    }
}
