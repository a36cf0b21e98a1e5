// Stand-in for UniWebView's UniWebViewEdgeInsets (UniWebView in-app browser plug-in).
/// <summary>Margins of a web view from the screen edges, in points.</summary>
public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }
}
