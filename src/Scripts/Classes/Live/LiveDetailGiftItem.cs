/*
 * Fills one gift row. Event-point gifts show a point total label, with an optional extra-game
 * line. Other gifts are bound through the gift view model.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    public class LiveDetailGiftItem : ScrollViewItem
    {
        [SerializeField]
        private UILabel liveEventPoint;

        [SerializeField]
        private UILabel liveExtraGameEventPoint;

        [SerializeField]
        private GameObject liveEventPointBase;

        [SerializeField]
        private GiftViewModel giftViewModel;

        public void Initialize(Gift gift, Dictionary<string, Asset> assetMap, Gift extraGift = null)
        {
            // Both point elements start hidden, so a gift of another type shows neither.
            UIUtil.TrySetActive(liveExtraGameEventPoint, false);
            UIUtil.TrySetActive(liveEventPointBase, false);
            if (gift.Content.ContentType == Content.Type.EventPoint)
            {
                var giftPointValue = gift.Content.ContentsCount;
                // The extra gift's count is added to the total and also shown on its own line;
                // e.g. 100 plus an extra 20 shows a total of 120 and a separate line for 20. Only
                // the extra gift's count is used, not its type.
                if (extraGift != null) {
                    giftPointValue += extraGift.Content.ContentsCount;
                    UIUtil.TrySetText(liveExtraGameEventPoint, string.Format(AppLocalization.Dictionary.PresentEventPointWithExtraGameTitle, TextUtil.NumberFormat(extraGift.Content.ContentsCount)));
                    UIUtil.TrySetActive(liveExtraGameEventPoint, true);
                }
                UIUtil.TrySetText(liveEventPoint, string.Format(AppLocalization.Dictionary.PresentEventPointTitle, TextUtil.NumberFormat(giftPointValue)));
                UIUtil.TrySetActive(liveEventPointBase, true);
            }
            else
            {
                giftViewModel.BindEntityToView(assetMap, gift);

                UIUtil.TrySetActive(giftViewModel, true);
            }
        }
    }
}
