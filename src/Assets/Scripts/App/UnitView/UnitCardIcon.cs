/*
 * Draws one card slot: the card's icon or a blank placeholder, and an optional leader mark. The
 * longer overload also shows an idol-type badge and the card's point for that type. Enable and
 * Disable only toggle a dark cover over the slot.
 */
using GameKit;
using UnityEngine;

public class UnitCardIcon : MonoBehaviour
{
    [SerializeField]
    private UITexture cardIcon;

    [SerializeField]
    private UISprite danceValueLabel;

    [SerializeField]
    private UISprite vocalValueLabel;

    [SerializeField]
    private UISprite perfValueLabel;

    [SerializeField]
    private UILabel value;

    [SerializeField]
    private UISprite blankCardIcon;

    [SerializeField]
    private GameObject leaderMark;

    [SerializeField]
    private UISprite blackCover;

    /// <summary>
    /// This shorter form sets only the icon, placeholder and leader mark, leaving the type badges
    /// and the point text untouched.
    /// </summary>
    public void Initialize(UserCard userCard, bool isLeader, System.Collections.Generic.Dictionary<string, Asset> assetDictionary)
    {
        UIUtil.TrySetActive(cardIcon, userCard != null);
        UIUtil.TrySetActive(blankCardIcon, (userCard == null));
        // The leader mark needs both a card and isLeader, so a blank slot never shows it.
        UIUtil.TrySetActive(leaderMark, (userCard != null && isLeader));

        if (userCard != null && cardIcon != null)
        {
            cardIcon.SetTextureFromLazyAsset(assetDictionary, userCard.IconAssetCode);
        }
    }

    public void Initialize(UserCard userCard, bool isLeader, IdolType? idolType, System.Collections.Generic.Dictionary<string, Asset> assetDictionary)
    {
        UIUtil.TrySetActive(cardIcon, (userCard != null));
        UIUtil.TrySetActive(blankCardIcon, (userCard == null));
        // With a null idolType the three badges keep their previous state.
        if (idolType != null)
        {
            UIUtil.TrySetActive(danceValueLabel, (idolType == IdolType.Dance));
            UIUtil.TrySetActive(vocalValueLabel, (idolType == IdolType.Vocal));
            UIUtil.TrySetActive(perfValueLabel, (idolType == IdolType.Perf));
        }
        UIUtil.TrySetActive(leaderMark, (userCard != null && isLeader));

        if (userCard != null && cardIcon != null)
        {
            cardIcon.SetTextureFromLazyAsset(assetDictionary, userCard.IconAssetCode);
            // With a card but no idolType, the point text is left as it was.
            if (value != null && idolType != null)
            {
                value.text = userCard.Point(idolType.Value).ToString();
            }
        }
        else if (value != null)
        {
            // Reached when there is no card or when the icon field is unassigned; both cases show
            // "---".
            value.text = "---";
        }
    }
    
    public void Enable()
    {
        UIUtil.TrySetActive(blackCover, false);
    }

    /// <summary>
    /// Disable shows the cover and Enable hides it; neither changes which card is shown.
    /// </summary>
    public void Disable()
    {
        UIUtil.TrySetActive(blackCover, true);
    }
}
