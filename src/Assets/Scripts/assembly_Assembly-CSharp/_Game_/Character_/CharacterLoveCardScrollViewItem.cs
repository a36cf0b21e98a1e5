/*
 * One row of a character's love card list: passes the asset map and user card to the card view
 * model and shows the card's love points against their maximum in the localized ratio format.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterLoveCardScrollViewItem : ScrollViewItem
{
        [SerializeField]
        CardViewModel cardViewModel;

        [SerializeField]
        UILabel pointRatio;

        public void Initialize(UserCard card, Dictionary<string, Asset> assetMap)
        {
            this.cardViewModel.AssetDictionary = assetMap;
            this.cardViewModel.UserCard = card;

            UIUtil.TrySetText(pointRatio, string.Format(AppLocalization.Dictionary.RatioFormat, card.LovePoint, card.MaxLovePoint));
        }
}
