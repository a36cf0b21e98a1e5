/*
 * Shows one card slot in a character's card list. Initialize first resets the slot to a blank
 * state that cannot be touched. Only when an album card is given does it fill stats, name, title
 * and texture and enable touch. Stats and texture come from the owned user card when present,
 * otherwise from the preserved card, otherwise the master card's texture is used with "-"
 * placeholders. OnClickCard forwards the card only when an album card exists.
 * SetCardInfoDisplayType shows the status block only in Status mode and only when at least one of
 * the three user records is set.
 */
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class CharacterCardButton : MonoBehaviour {

        [SerializeField]
        UIButton button;

        [SerializeField]
        UITexture texture;

        [SerializeField]
        UISprite inAlbum;

        [SerializeField]
        GameObject statusDisplay;

        [SerializeField]
        UILabel name;

        [SerializeField]
        UILabel title;

        [SerializeField]
        UILabel dance;

        [SerializeField]
        UILabel vocal;

        [SerializeField]
        UILabel perf;

        [SerializeField]
        UILabel levelRatio;

        [SerializeField]
        UILabel roadProgress;

        [SerializeField]
        UILabel notDuplicate;

        [SerializeField]
        UISprite cardsCountSprite;

        [SerializeField]
        UILabel evolution;

        Card card;
        UserAlbumCard albumCard;
        UserCard userCard;
        UserPreservedCard preservedCard;

        System.Action<Card> onClick;

        public void Initialize(Card card,
                               UserAlbumCard albumCard,
                               UserPreservedCard preservedCard,
                               UserCard userCard,
                               Dictionary<string, Asset> assetMap,
                               System.Action<Card> onClick)
        {
            this.card = card;
            this.userCard = userCard;
            this.albumCard = albumCard;
            this.preservedCard = preservedCard;
            this.onClick = onClick;

            // Clears the texture, badges and touch so a reused slot with no album card shows
            // nothing from its previous card and ignores taps.
            texture.mainTexture = null;
            UIUtil.TrySetActive(cardsCountSprite, false);
            UIUtil.TrySetActive(inAlbum, false);
            UIUtil.TrySetActive(notDuplicate, false);
            button.SetTouchAvailable (false);

            // Without an album card the slot stays in the cleared state set above.
            if (albumCard != null) {

                // This code doubles as a flag: it stays null until a source supplies it, and that
                // decides whether the preserved-card and placeholder branches run.
                var cardDetailTextureAssetCode = (string) null;

                if (userCard != null)
                {
                    cardDetailTextureAssetCode = userCard.CardDetailTextureAssetCode;
                    UIUtil.TrySetText(this.dance, TextUtil.NumberFormat(userCard.Dance));
                    UIUtil.TrySetText(this.vocal, TextUtil.NumberFormat(userCard.Vocal));
                    UIUtil.TrySetText(this.perf, TextUtil.NumberFormat(userCard.Perf));
                    UIUtil.TrySetText(this.levelRatio, string.Format("{0}/{1}", userCard.Level, userCard.LimitLevel));
                    UIUtil.TrySetText(this.roadProgress, string.Format("{0}%", userCard.RoadProgress));

                    // The count badge shows for counts from 2 up to MaxCardsCount. A count of 1
                    // shows the notDuplicate label instead. A count above the maximum hides the
                    // badge but still updates its sprite name below.
                    bool needCardsCountSprite = userCard.CardsCount >= 2;
                    bool hasMaximumCardsCount = userCard.CardsCount > UserCard.MaxCardsCount;
                    UIUtil.TrySetActive(cardsCountSprite, needCardsCountSprite && !hasMaximumCardsCount);
                    if (needCardsCountSprite)
                    {

                        if(cardsCountSprite != null)
                        {
                            cardsCountSprite.spriteName = userCard.CardsCountSpriteName;

                            // Keeps the badge's current height and sets its width from the atlas
                            // sprite's aspect ratio. For an atlas sprite of 60x30 at height 20,
                            // the ratio is 2.0 and the width becomes 40, truncated by FloorToInt.
                            var height = cardsCountSprite.height;
                            var sizeRatio = (float)cardsCountSprite.GetAtlasSprite().width / (float)cardsCountSprite.GetAtlasSprite().height;
                            cardsCountSprite.width = Mathf.FloorToInt(height * sizeRatio);
                            cardsCountSprite.height = height;
                        }
                    }
                    else
                    {
                        UIUtil.TrySetActive(notDuplicate, true);
                    }

                    UIUtil.TrySetText(this.evolution, userCard.Evolution ? AppLocalization.Dictionary.Evolved : AppLocalization.Dictionary.NotEvolved);
                }

                // Runs when there is no user card, and also when the user card's texture code is
                // null. In that second case, the preserved card's values overwrite the labels just
                // set.
                if (cardDetailTextureAssetCode == null && preservedCard != null)
                {
                    cardDetailTextureAssetCode = preservedCard.CardDetailTextureAssetCode;
                    UIUtil.TrySetText(this.dance, TextUtil.NumberFormat(preservedCard.Dance));
                    UIUtil.TrySetText(this.vocal, TextUtil.NumberFormat(preservedCard.Vocal));
                    UIUtil.TrySetText(this.perf, TextUtil.NumberFormat(preservedCard.Perf));
                    UIUtil.TrySetText(this.levelRatio, string.Format("{0}/{1}", preservedCard.Level, preservedCard.LimitLevel));
                    UIUtil.TrySetText(this.roadProgress, string.Format("{0}%", preservedCard.RoadProgress));

                    bool needCardsCountSprite = preservedCard.CardsCount >= 2;
                    bool hasMaximumCardsCount = preservedCard.CardsCount > UserCard.MaxCardsCount;
                    UIUtil.TrySetActive(cardsCountSprite, needCardsCountSprite && !hasMaximumCardsCount);
                    if (needCardsCountSprite)
                    {
                        if (cardsCountSprite != null)
                        {
                            cardsCountSprite.spriteName = preservedCard.CardsCountSpriteName;

                            var height = cardsCountSprite.height;
                            var sizeRatio = (float)cardsCountSprite.GetAtlasSprite().width / (float)cardsCountSprite.GetAtlasSprite().height;
                            cardsCountSprite.width = Mathf.FloorToInt(height * sizeRatio);
                            cardsCountSprite.height = height;
                        }
                    }
                    else
                    {
                        UIUtil.TrySetActive(notDuplicate, true);
                    }

                    UIUtil.TrySetText(this.evolution, preservedCard.Evolution ? AppLocalization.Dictionary.Evolved : AppLocalization.Dictionary.NotEvolved);
                }

                // With no code from either record, the master card's texture is used, every stat
                // shows "-" and the card counts as not duplicated.
                if (cardDetailTextureAssetCode == null)
                {
                    cardDetailTextureAssetCode = card.CardDetailTextureAssetCode;
                    UIUtil.TrySetText(this.dance, "-");
                    UIUtil.TrySetText(this.vocal, "-");
                    UIUtil.TrySetText(this.perf, "-");
                    UIUtil.TrySetText(this.levelRatio, "-");
                    UIUtil.TrySetText(this.roadProgress, "-");
                    UIUtil.TrySetText(this.evolution, "-");
                    UIUtil.TrySetActive(notDuplicate, true);
                }

                UIUtil.TrySetText(this.name, card.Name);
                // A title is shown in brackets, so "Star" becomes "[Star]"; a null or empty title
                // leaves the label blank.
                if (string.IsNullOrEmpty(card.Title))
                {
                    UIUtil.TrySetText(this.title, string.Empty);
                }
                else
                {
                    UIUtil.TrySetText(this.title, string.Format("[{0}]", card.Title));
                }

                UIUtil.TrySetTextureLazy(texture, assetMap, cardDetailTextureAssetCode);

                this.onClick = onClick;
                // Touch is enabled only on this path, which matches the albumCard check in
                // OnClickCard.
                button.SetTouchAvailable (true);

                // The in-album mark follows the preserved card alone, even when the stats came
                // from the user card.
                if (preservedCard != null)
                {
                    UIUtil.TrySetActive(inAlbum, true);
                }
            }
        }

        public void OnClickCard()
        {
            // Taps on a slot without an album card are ignored, so onClick is never called with an
            // unfilled card.
            if (albumCard != null) {
                onClick(card);
            }
        }

        public void SetCardInfoDisplayType(CardInfoDisplayTypeSwitcher.CardInfoDisplayType type)
        {
            // Hidden first, so None and any unexpected value both leave the status block hidden.
            UIUtil.TrySetActive(statusDisplay, false);

            switch (type) {
            case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.None:
                break;

            case CardInfoDisplayTypeSwitcher.CardInfoDisplayType.Status:
                // Status mode shows the block only when some user record exists; a slot with none
                // of them keeps it hidden.
                if (userCard != null || preservedCard != null || albumCard != null) {
                    UIUtil.TrySetActive(statusDisplay, true);
                }
                break;

            default:
                // Any other enum value fails this assertion; the block stays hidden.
                Debug.Assert(false, "Invalid enum type");
                break;
            }
        }
}
