// Stand-in for UniWebView's UniWebViewOrientation (UniWebView in-app browser plug-in).
/// <summary>Screen orientation a web view's insets are asked for.</summary>
public enum UniWebViewOrientation
{
    Portrait,
    LandScape
}
