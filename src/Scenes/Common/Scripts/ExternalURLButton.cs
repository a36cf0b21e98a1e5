/*
 * A button that shows only when both a label and a URL are given, and opens that URL through the
 * browser service when clicked.
 */
using UnityEngine;

public class ExternalURLButton : MonoBehaviour
{
    [SerializeField]
    UILabel buttonLabel;

    string url;

    public void Initialize(string buttonText, string url)
    {
        this.url = url;
        // Hiding first means a later Initialize with a missing value hides a button that was shown
        // before.
        GameKit.UIUtil.TrySetActive(this, false);

        if (!string.IsNullOrEmpty(buttonText) && !string.IsNullOrEmpty(url))
        {
            GameKit.UIUtil.TrySetText(buttonLabel, buttonText);
            GameKit.UIUtil.TrySetActive(this, true);
        }
    }

    public void OnClickSelf()
    {
        // A click without a URL does nothing.
        if (string.IsNullOrEmpty(url))
        {
            return;
        }

        var browserService = GameKit.Service<BrowserService>.SharedInstance;
        browserService.OpenURL(url, null, true);
    }
}
