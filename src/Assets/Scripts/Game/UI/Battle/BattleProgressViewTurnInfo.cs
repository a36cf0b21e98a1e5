/*
 * Draws one battle turn slot with both card icons, the turn's idol type, and the result.
 * Initialize first hides every indicator. A non-null win marks a played turn: it gets the typed
 * background, a win or lose label, the winner's icon in white and the loser's in gray. A null win
 * marks an upcoming turn: it gets the base background, a type icon, and any present cards in gray.
 */
using System.Collections.Generic;
using UnityEngine;

using GameKit;

public class BattleProgressViewTurnInfo : MonoBehaviour
{
    [SerializeField]
    UITexture myCardIcon;
    [SerializeField]
    UITexture rivalCardIcon;
    [SerializeField]
    UITexture baseBackground;
    [SerializeField]
    UITexture danceTypeBackground;
    [SerializeField]
    UITexture vocalTypeBackground;
    [SerializeField]
    UITexture perfTypeBackground;
    [SerializeField]
    UISprite danceTypeIcon;
    [SerializeField]
    UISprite vocalTypeIcon;
    [SerializeField]
    UISprite perfTypeIcon;
    [SerializeField]
    UISprite winLabel;
    [SerializeField]
    UISprite loseLabel;

    public void Initialize(UserCard myCard, UserCard rivalCard, IdolType turnType, Dictionary<string, Asset> assetDictionary, bool? win)
    {
        // Everything is reset first so indicators from an earlier call do not remain visible.
        UIUtil.TrySetActive(baseBackground, false);
        UIUtil.TrySetActive(danceTypeBackground, false);
        UIUtil.TrySetActive(vocalTypeBackground, false);
        UIUtil.TrySetActive(perfTypeBackground, false);
        UIUtil.TrySetActive(danceTypeIcon, false);
        UIUtil.TrySetActive(vocalTypeIcon, false);
        UIUtil.TrySetActive(perfTypeIcon, false);
        UIUtil.TrySetActive(winLabel, false);
        UIUtil.TrySetActive(loseLabel, false);

        if (myCard != null)
        {
            UIUtil.TrySetTexture(myCardIcon, assetDictionary, myCard.IconAssetCode);
        }

        if (rivalCard != null)
        {
            UIUtil.TrySetTexture(rivalCardIcon, assetDictionary, rivalCard.IconAssetCode);
        }

        if (win != null)
        {
            switch (turnType)
            {
                case IdolType.Dance:
                    UIUtil.TrySetActive(danceTypeBackground, true);
                    break;
                case IdolType.Vocal:
                    UIUtil.TrySetActive(vocalTypeBackground, true);
                    break;
                case IdolType.Perf:
                // Perf and any unlisted type share the perf background.
                default:
                    UIUtil.TrySetActive(perfTypeBackground, true);
                    break;
            }

            // A true win brightens the user's card and dims the rival's; false does the reverse.
            if ((bool)win)
            {
                UIUtil.TrySetActive(winLabel, true);
                myCardIcon.color = Color.white;
                rivalCardIcon.color = Color.gray;
            }
            else
            {
                UIUtil.TrySetActive(loseLabel, true);
                myCardIcon.color = Color.gray;
                rivalCardIcon.color = Color.white;
            }
        }
        else
        {
            UIUtil.TrySetActive(baseBackground, true);

            // Perf and any unlisted type share the perf icon.
            switch (turnType)
            {
                case IdolType.Dance:
                    UIUtil.TrySetActive(danceTypeIcon, true);
                    break;
                case IdolType.Vocal:
                    UIUtil.TrySetActive(vocalTypeIcon, true);
                    break;
                case IdolType.Perf:
                default:
                    UIUtil.TrySetActive(perfTypeIcon, true);
                    break;
            }

            // Only cards that are present are dimmed, since an upcoming slot may have none.
            if (myCard != null)
            {
                myCardIcon.color = Color.gray;
            }

            if (rivalCard != null)
            {
                rivalCardIcon.color = Color.gray;
            }
        }
    }
}
