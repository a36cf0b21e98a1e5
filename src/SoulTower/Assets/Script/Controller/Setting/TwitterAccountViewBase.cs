/*
 * A shared base for the Twitter account views that switches the linked and unlinked marks, the
 * buttons and the screen name based on a nullable account.
 */
using GameKit;
using UnityEngine;

public abstract class TwitterAccountViewBase : TweenView
{
    //
    // Serialize
    //
    [SerializeField]
    protected UISprite connectedMark;
    [SerializeField]
    protected UISprite disconnectedMark;
    [SerializeField]
    protected NavigationButton connectButton;
    [SerializeField]
    protected NavigationButton disconnectButton;
    [SerializeField]
    protected UILabel twitterScreenName;

    //
    // View
    //
    protected void UpdateView(TwitterAccount twitterAccount)
    {
        // All widgets are hidden and the name is blanked first, so each call shows only the layout
        // for the given account. A null account shows the disconnected mark and the connect
        // button; any other account shows the connected mark, the disconnect button and the
        // formatted screen name.
        UIUtil.TrySetActive(connectedMark, false);
        UIUtil.TrySetActive(disconnectedMark, false);
        UIUtil.TrySetActive(connectButton, false);
        UIUtil.TrySetActive(disconnectButton, false);
        UIUtil.TrySetText(twitterScreenName, string.Empty);

        if (twitterAccount == null)
        {
            UIUtil.TrySetActive(disconnectedMark, true);
            UIUtil.TrySetActive(connectButton, true);
        }
        else
        {
            UIUtil.TrySetActive(connectedMark, true);
            UIUtil.TrySetActive(disconnectButton, true);
            UIUtil.TrySetText(twitterScreenName, string.Format(AppLocalization.Dictionary.SettingsTwitterScreenNameFormat, twitterAccount.TwitterScreenName));
        }
    }
}
