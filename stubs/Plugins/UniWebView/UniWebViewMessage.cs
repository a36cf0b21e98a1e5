// Stand-in for UniWebView's UniWebViewMessage (UniWebView in-app browser plug-in).
/// <summary>A "uniwebview://path?key=value" message sent by a page to the game; no page sends any here.</summary>
public struct UniWebViewMessage
{
    public string rawMessage;
}
