// Stand-in for UniWebView's UniWebView component (UniWebView in-app browser plug-in).
using UnityEngine;

/// <summary>
/// An in-app web view. No page is ever shown: Load reports a successful load on the next frame
/// (showing the view when autoShowWhenLoadComplete is set), and Show/Hide only keep the state.
/// </summary>
public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);

    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public delegate void EvalJavaScriptFinishedDelegate(UniWebView webView, string result);

    public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

    public delegate void ReceivedKeyCodeDelegate(UniWebView webView, int keyCode);

    public event LoadCompleteDelegate OnLoadComplete;

    public event ReceivedMessageDelegate OnReceivedMessage;

    public event EvalJavaScriptFinishedDelegate OnEvalJavaScriptFinished;

    public event WebViewShouldCloseDelegate OnWebViewShouldClose;

    public event ReceivedKeyCodeDelegate OnReceivedKeyCode;

    /// <summary>The address Load opens.</summary>
    public string url;

    /// <summary>Margins of the view from the screen edges, in points.</summary>
    public UniWebViewEdgeInsets insets = new UniWebViewEdgeInsets(0, 0, 0, 0);

    /// <summary>Show the view as soon as a load completes.</summary>
    public bool autoShowWhenLoadComplete;

    /// <summary>Let the Android back key go back in the page history / close the view.</summary>
    public bool backButtonEnable = true;

    bool visible;
    int loadSerial;

    /// <summary>Loads <see cref="url"/>.</summary>
    public void Load()
    {
        Load(url);
    }

    /// <summary>Loads the given address.</summary>
    public void Load(string aUrl)
    {
        url = aUrl;
        CompleteLoadNextFrame();
    }

    /// <summary>Loads the given HTML text, resolving relative links against baseUrl.</summary>
    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        CompleteLoadNextFrame();
    }

    public void Show()
    {
        visible = true;
    }

    public void Hide()
    {
        visible = false;
    }

    void CompleteLoadNextFrame()
    {
        int serial = ++loadSerial;
        EngineLoop.Post(() =>
        {
            // A destroyed view, or one that started another load, reports nothing for this one.
            if (this == null || serial != loadSerial)
            {
                return;
            }
            if (autoShowWhenLoadComplete)
            {
                Show();
            }
            LoadCompleteDelegate handler = OnLoadComplete;
            if (handler != null)
            {
                handler(this, true, string.Empty);
            }
        });
    }
}
