/*
 * Shows the event announcement's background image only when the asset dictionary holds an asset
 * for its background code.
 */
using UnityEngine;
using GameKit;

public class EventAnnounceViewModel : EventAnnounceViewModelBase
{
    [SerializeField]
    private UITexture eventBackground;

    protected override void AfterBindEntityToView()
    {
        // Needs a non-null dictionary; ContainsKey is called on it directly.
        if (this.assetDictionary.ContainsKey(this.entity.BackgroundAssetCode))
        {
            UIUtil.TrySetActive(eventBackground, true);
            // Activated before the texture is assigned, and hidden in the other branch so an old
            // image never lingers.
            NGUIExtensions.SetTextureFromAsset(this.eventBackground, this.assetDictionary, this.entity.BackgroundAssetCode);
        }
        else
        {
            UIUtil.TrySetActive(eventBackground, false);
        }
    }
}
