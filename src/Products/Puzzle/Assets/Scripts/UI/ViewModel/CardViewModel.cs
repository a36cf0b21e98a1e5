/*
 * Shows one card on screen, either from master data (Card) or from a player's copy (UserCard).
 * Assigning either property rebinds all labels, sprites and textures at once. When both are set,
 * the card data is written first and the user card data second, so widgets they share end with the
 * user card's values. Textures are bound only when the inherited AssetDictionary is present.
 * LoadLazyAssets and UnloadLazyAssets load or release the same four textures for whichever entity
 * is current, preferring the user card.
 */
using System.Collections.Generic;
using static AppLocalization;
using GameKit;
using UnityEngine;

public class CardViewModel : EntityViewModel
{
    [SerializeField]
    private UILabel FullName;

    [SerializeField]
    private UILabel Name;

    [SerializeField]
    private UILabel Title;

    [SerializeField]
    private UILabel CharacterId;

    [SerializeField]
    private UISprite CardsCountSprite;

    [SerializeField]
    private UILabel CardIndex;

    [SerializeField]
    private UILabel YearTypeId;

    [SerializeField]
    private UILabel Level;

    [SerializeField]
    private UILabel LimitLevel;

    [SerializeField]
    private UILabel LevelRatio;

    [SerializeField]
    private UILabel Max1Level;

    [SerializeField]
    private UILabel Max2Level;

    [SerializeField]
    private UILabel Exp;

    [SerializeField]
    private UILabel NextLevelExp;

    [SerializeField]
    private UILabel Dance;

    [SerializeField]
    private UILabel Vocal;

    [SerializeField]
    private UILabel Perf;

    [SerializeField]
    private UILabel LessonSkillName;

    [SerializeField]
    private UILabel LessonSkillDescription;

    [SerializeField]
    private UILabel DrefesSkillName;

    [SerializeField]
    private UILabel DrefesSkillDescription;

    [SerializeField]
    private UILabel Evolution;

    [SerializeField]
    private UILabel Signed;

    [SerializeField]
    private UILabel ExchangePoint;

    [SerializeField]
    private UITexture CardListTexture;

    [SerializeField]
    private UITexture CardDetailTexture;

    [SerializeField]
    private UITexture TransparentFullTexture;

    [SerializeField]
    private UITexture IconTexture;

    [SerializeField]
    private UILabel ExpRatio;

    [SerializeField]
    private UILabel RoadProgress;

    [SerializeField]
    private UILabel LovePoint;

    [SerializeField]
    private UILabel MaxLovePoint;

    [SerializeField]
    private UILabel LoveRatio;

    [SerializeField]
    private UISprite CardFrame;

    [SerializeField]
    private UILabel Comment;

    [SerializeField]
    private UISprite NewMark;

    [SerializeField]
    private UISprite DuplicateMark;

    [SerializeField]
    private UILabel DuplicatedCountLabel;

    [SerializeField]
    private UISprite LimitBreakMark;

    [SerializeField]
    private UILabel NotLimitBreakLabel;

    /// <summary>
    /// Star sprites in display order; as many leading stars are shown as the rarity value, and the
    /// rest are hidden.
    /// </summary>
    [SerializeField]
    private List<UISprite> RareTypeStars;

    [SerializeField]
    private UISprite ExpGauge;

    [SerializeField]
    private UISprite cardType;

    [SerializeField]
    private UISprite inAlbum;

    [SerializeField]
    private UISprite inUnit;

    /// <summary>
    /// Backing fields; both may be set at once, and either setter rebinds the whole view from both.
    /// </summary>
    private UserCard userCard;

    private Card card;

    public UserCard UserCard
    {
        get
        {
            return userCard;
        }
        set
        {
            userCard = value;
            // Rebinds at once, so callers need not call BindDataToView themselves; assigning null
            // does not clear widgets that only the user card branch writes.
            BindDataToView();
        }
    }

    public Card Card
    {
        get
        {
            return card;
        }
        set
        {
            card = value;
            BindDataToView();
        }
    }

    protected override void BindDataToView()
    {
        // Master card branch; it runs before the user card branch so that, when both are set, the
        // user card's values win on shared widgets.
        if (card != null)
        {
            Name.SetText(card.Name);
            // A title such as Cool is shown as [Cool]; a null or empty title clears the label
            // instead of showing [].
            if (string.IsNullOrEmpty(card.Title))
            {
                Title.SetText(string.Empty);
            }
            else
            {
                Title.SetText(string.Format("[{0}]", card.Title));
            }
            FullName.SetText(card.FullName);
            CharacterId.SetText(card.CharacterId);
            CardIndex.SetText(card.CardIndex);
            Dance.SetText(TextUtil.NumberFormat(card.Dance));
            Vocal.SetText(TextUtil.NumberFormat(card.Vocal));
            Perf.SetText(TextUtil.NumberFormat(card.Perf));
            if (RareTypeStars != null)
            {
                for (int i = 0; i < RareTypeStars.Count; i++)
                {
                    // The index is compared with the rarity value: with five stars and a value of
                    // 3, stars 0 to 2 are shown and stars 3 and 4 are hidden.
                    RareTypeStars[i].gameObject.SetActive(i < (int)card.RareTypeId);
                }
            }
            SetCardType(card.IdolType);
            Comment.SetText(card.Comment);
            // Textures are skipped when no asset dictionary is assigned, while the text fields
            // above are still bound.
            if (AssetDictionary != null)
            {
                CardListTexture.SetTextureFromAsset(AssetDictionary, card.CardListTextureAssetCode);
                CardDetailTexture.SetTextureFromAsset(AssetDictionary, card.CardDetailTextureAssetCode);
                TransparentFullTexture.SetTextureFromAsset(AssetDictionary, card.TransparentFullAssetCode);
                IconTexture.SetTextureFromAsset(AssetDictionary, card.IconAssetCode);
            }
        }
        if (userCard != null)
        {
            Name.SetText(userCard.Name);
            if (string.IsNullOrEmpty(userCard.Title))
            {
                Title.SetText(string.Empty);
            }
            else
            {
                Title.SetText(string.Format("[{0}]", userCard.Title));
            }
            FullName.SetText(userCard.FullName);
            CharacterId.SetText(userCard.CharacterId);
            Level.SetText(userCard.Level);
            LimitLevel.SetText(userCard.LimitLevel);
            // Shown as level over level cap, e.g. 40/50; the love ratio below uses the same form.
            LevelRatio.SetText(string.Format("{0}/{1}", userCard.Level, userCard.LimitLevel));
            Max1Level.SetText(userCard.Max1Level);
            Max2Level.SetText(userCard.Max2Level);
            Exp.SetText(userCard.Exp);
            NextLevelExp.SetText(userCard.NextLevelExp);
            Dance.SetText(TextUtil.NumberFormat(userCard.Dance));
            Vocal.SetText(TextUtil.NumberFormat(userCard.Vocal));
            Perf.SetText(TextUtil.NumberFormat(userCard.Perf));
            ExchangePoint.SetText(userCard.ExchangePoint);
            RoadProgress.SetText(userCard.RoadProgress);
            LovePoint.SetText(userCard.LovePoint);
            MaxLovePoint.SetText(userCard.MaxLovePoint);
            LoveRatio.SetText(string.Format("{0}/{1}", userCard.LovePoint, userCard.MaxLovePoint));
            Comment.SetText(userCard.Comment);
            // A card without a lesson skill shows the localized no-skill text and an empty
            // description, so the previous card's skill text is not left on screen; the second
            // skill follows the same rule.
            if (userCard.LessonSkill != null)
            {
                LessonSkillName.SetText(userCard.LessonSkill.Name);
                LessonSkillDescription.SetText(userCard.LessonSkill.Description);
            }
            else
            {
                LessonSkillName.SetText(Dictionary.CardNoLessonSkill);
                LessonSkillDescription.SetText(string.Empty);
            }
            if (userCard.DrefesSkill != null)
            {
                DrefesSkillName.SetText(userCard.DrefesSkill.Name);
                DrefesSkillDescription.SetText(userCard.DrefesSkill.Description);
            }
            else
            {
                DrefesSkillName.SetText(Dictionary.CardNoLiveSkill);
                DrefesSkillDescription.SetText(string.Empty);
            }

            if (AssetDictionary != null)
            {
                CardListTexture.SetTextureFromAsset(AssetDictionary, userCard.CardListTextureAssetCode);
                CardDetailTexture.SetTextureFromAsset(AssetDictionary, userCard.CardDetailTextureAssetCode);
                TransparentFullTexture.SetTextureFromAsset(AssetDictionary, userCard.TransparentFullAssetCode);
                IconTexture.SetTextureFromAsset(AssetDictionary, userCard.IconAssetCode);
            }
            if (RareTypeStars != null)
            {
                for (int i = 0; i < RareTypeStars.Count; i++)
                {
                    RareTypeStars[i].gameObject.SetActive(i < (int)userCard.RareType);
                }
            }
            // At the level cap the gauge is full and the ratio reads max; otherwise the gauge and
            // ratio show progress toward the next level.
            if (userCard.Level == userCard.LimitLevel)
            {
                ExpGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, 1);
                ExpRatio.SetText("max");
            }
            else
            {
                // Exp is cast to float so the division is done in floating point: Exp 30 of
                // NextLevelExp 120 fills the gauge to 0.25 and shows 30/120.
                ExpGauge.SetGaugeValue(UIBasicSprite.FillDirection.Horizontal, (float)userCard.Exp / userCard.NextLevelExp);
                ExpRatio.SetText(string.Format("{0}/{1}", userCard.Exp, userCard.NextLevelExp));
            }
            NewMark.SetActive(userCard.NewFlag);
            // Two or more copies count as duplicated; a count above UserCard.MaxCardsCount hides
            // the limit-break mark and the count sprite, while the duplicate mark stays. With 2
            // copies and a larger maximum all three are shown; with 1 copy none are.
            var isDuplicated = userCard.CardsCount >= 2;
            var isExLimitBreak = userCard.CardsCount > UserCard.MaxCardsCount;
            LimitBreakMark.SetActive(isDuplicated && !isExLimitBreak);
            DuplicateMark.SetActive(isDuplicated);
            CardsCountSprite.TrySetActive(isDuplicated && !isExLimitBreak);
            if (isDuplicated)
            {
                DuplicatedCountLabel.SetText(userCard.CardsCount);
                if (CardsCountSprite != null)
                {
                    CardsCountSprite.spriteName = userCard.CardsCountSpriteName;
                    // Resizes the count sprite to its atlas sprite's aspect ratio at its current
                    // height: height 40 and an atlas sprite of 90 by 60 give width floor(40 * 1.5)
                    // = 60, and the saved height is then written back.
                    var origHeight = CardsCountSprite.height;
                    var origWideRate = (float)CardsCountSprite.GetAtlasSprite().width / CardsCountSprite.GetAtlasSprite().height;
                    CardsCountSprite.width = Mathf.FloorToInt(origHeight * origWideRate);
                    CardsCountSprite.height = origHeight;
                }
            }
            if (RareTypeStars != null)
            {
                for (int i = 0; i < RareTypeStars.Count; i++)
                {
                    RareTypeStars[i].gameObject.SetActive(i < (int)userCard.RareType);
                }
            }
            Evolution.TrySetText(userCard.Evolution ? Dictionary.Evolved : Dictionary.NotEvolved);
            // With fewer than two copies the not-limit-broken label is shown with its localized
            // text; this branch only turns it on.
            if (userCard.CardsCount < 2 && NotLimitBreakLabel != null)
            {
                NotLimitBreakLabel.gameObject.SetActive(true);
                NotLimitBreakLabel.TrySetText(Dictionary.NotLimitBreak);
            }
            SetCardType(userCard.IdolType);
            SetInAlbum(userCard.InAlbum);
            // A card with no unit info is treated as not in a unit.
            if (userCard.CardUnitInfo == null)
            {
                inUnit.TrySetActive(false);
            }
            else
            {
                inUnit.TrySetActive(userCard.CardUnitInfo.InUnit);
            }
        }
    }

    /// <summary>
    /// 遅延アセット読み込み
    /// </summary>
    public void LoadLazyAssets()
    {
        // Needs an asset dictionary; the user card is chosen over the master card when both are
        // set, matching the textures BindDataToView leaves on screen.
        if (AssetDictionary != null)
        {
            if (userCard != null)
            {

                CardListTexture.SetTextureFromLazyAsset(AssetDictionary, userCard.CardListTextureAssetCode);
                CardDetailTexture.SetTextureFromLazyAsset(AssetDictionary, userCard.CardDetailTextureAssetCode);
                TransparentFullTexture.SetTextureFromLazyAsset(AssetDictionary, userCard.TransparentFullAssetCode);
                IconTexture.SetTextureFromLazyAsset(AssetDictionary, userCard.IconAssetCode);
            }
            else if (card != null)
            {
                CardListTexture.SetTextureFromLazyAsset(AssetDictionary, card.CardListTextureAssetCode);
                CardDetailTexture.SetTextureFromLazyAsset(AssetDictionary, card.CardDetailTextureAssetCode);
                TransparentFullTexture.SetTextureFromLazyAsset(AssetDictionary, card.TransparentFullAssetCode);
                IconTexture.SetTextureFromLazyAsset(AssetDictionary, card.IconAssetCode);
            }
        }
    }

    public void UnloadLazyAssets()
    {
        // Releases textures by the asset codes of the entity assigned now, choosing the user card
        // first as LoadLazyAssets does, so it matches what was loaded only while the same card is
        // still bound.
        if (AssetDictionary != null)
        {
            if (userCard != null)
            {

                CardListTexture.UnsetTextureFromLazyAsset(AssetDictionary, userCard.CardListTextureAssetCode);
                CardDetailTexture.UnsetTextureFromLazyAsset(AssetDictionary, userCard.CardDetailTextureAssetCode);
                TransparentFullTexture.UnsetTextureFromLazyAsset(AssetDictionary, userCard.TransparentFullAssetCode);
                IconTexture.UnsetTextureFromLazyAsset(AssetDictionary, userCard.IconAssetCode);
            }
            else if (card != null)
            {
                CardListTexture.UnsetTextureFromLazyAsset(AssetDictionary, card.CardListTextureAssetCode);
                CardDetailTexture.UnsetTextureFromLazyAsset(AssetDictionary, card.CardDetailTextureAssetCode);
                TransparentFullTexture.UnsetTextureFromLazyAsset(AssetDictionary, card.TransparentFullAssetCode);
                IconTexture.UnsetTextureFromLazyAsset(AssetDictionary, card.IconAssetCode);
            }
        }
    }

    /// <summary>
    /// Maps the idol type to its icon sprite; any other value leaves the current sprite unchanged,
    /// and a missing cardType widget makes this do nothing.
    /// </summary>
    private void SetCardType(IdolType type)
    {
        if (cardType != null)
        {
            switch (type)
            {
                case IdolType.Dance:
                    cardType.spriteName = "icon_dance";
                    break;
                case IdolType.Vocal:
                    cardType.spriteName = "icon_vocal";
                    break;
                case IdolType.Perf:
                    cardType.spriteName = "icon_performance";
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the in-album marker only when the card is in the album; does nothing when no marker is
    /// assigned.
    /// </summary>
    private void SetInAlbum(bool isInAlbum)
    {
        if (inAlbum != null)
        {
            inAlbum.gameObject.SetActive(isInAlbum);
        }
    }
}
