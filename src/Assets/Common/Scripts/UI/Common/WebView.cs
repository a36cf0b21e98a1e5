/*
 * A tweened popup that starts a browser engine on its layer camera, loads the given URL, shows an
 * optional title and closes itself when the web view asks to close.
 */
using GameKit;
using UnityEngine;

public class WebView : TweenView {
    [SerializeField] private BrowserEngine browserEngine;
    [SerializeField] private UILabel titleLabel;

    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/WebView"); }
    }

    public void Initialize(string url, string title = "")
    {
        browserEngine.Initialize (Layer.LayerCamera);
        browserEngine.WebView.OnWebViewShouldClose += OnWebViewShouldClose;
        browserEngine.LoadURL (url);
        UIUtil.TrySetText (titleLabel, title);
    }

    private bool OnWebViewShouldClose(UniWebView webView)
    {
        Close ();
        return true;
    }
}
