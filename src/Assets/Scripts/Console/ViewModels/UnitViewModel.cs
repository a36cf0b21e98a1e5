/*
 * Fills a unit panel from a bound unit entity. The dance, vocal, perf and total points are always
 * written. The five unit textures and the five card slots are filled only when an asset dictionary
 * is present. Card slots are matched by id: the entity's user cards are indexed by CardId, and
 * each CardViewModel and UnitCardIcon field gets the card whose id equals the matching CardNId.
 * LoadLazyTexture repeats the texture step through the lazy loader, using the same five asset
 * codes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnitViewModel : UnitViewModelBase
{
    [SerializeField]
    UITexture Full;

    [SerializeField]
    UITexture FullDetail;

    [SerializeField]
    UITexture Logo;

    [SerializeField]
    UITexture LogoDetail;

    [SerializeField]
    UITexture StoryIcon;

    [SerializeField]
    CardViewModel card1;

    [SerializeField]
    CardViewModel card2;

    [SerializeField]
    CardViewModel card3;

    [SerializeField]
    CardViewModel card4;

    [SerializeField]
    CardViewModel card5;

    [SerializeField]
    UnitCardIcon unitCardIcon1;

    [SerializeField]
    UnitCardIcon unitCardIcon2;

    [SerializeField]
    UnitCardIcon unitCardIcon3;

    [SerializeField]
    UnitCardIcon unitCardIcon4;

    [SerializeField]
    UnitCardIcon unitCardIcon5;

    [SerializeField]
    UILabel dancePoint;

    [SerializeField]
    UILabel vocalPoint;

    [SerializeField]
    UILabel perfPoint;

    [SerializeField]
    UILabel totalPoint;

    /// <summary>
    /// Builds a new five-element list on every read, in slot order card1 to card5. Slots not
    /// assigned in the inspector appear as null entries.
    /// </summary>
    public List<CardViewModel> UnitCardViewModels
    {
        get
        {
            return new List<CardViewModel>
            {
                card1,
                card2,
                card3,
                card4,
                card5
            };
        }
    }

    protected override void AfterBindEntityToView()
    {
        // The three IdolTypePoint values and UnitPoint are written before the asset check, so
        // these labels update even when assetDictionary is null.
        GameKit.UIUtil.TrySetText(dancePoint, TextUtil.NumberFormat(entity.IdolTypePoint(IdolType.Dance)));
        GameKit.UIUtil.TrySetText(vocalPoint, TextUtil.NumberFormat(entity.IdolTypePoint(IdolType.Vocal)));
        GameKit.UIUtil.TrySetText(perfPoint, TextUtil.NumberFormat(entity.IdolTypePoint(IdolType.Perf)));
        GameKit.UIUtil.TrySetText(totalPoint, TextUtil.NumberFormat(entity.UnitPoint()));

        if(assetDictionary != null)
        {
            GameKit.UIUtil.TrySetTexture(Full, assetDictionary, entity.UnitFullTextureAssetCode);
            GameKit.UIUtil.TrySetTexture(FullDetail, assetDictionary, entity.UnitFullDetailTextureAssetCode);
            GameKit.UIUtil.TrySetTexture(Logo, assetDictionary, entity.UnitLogoTextureAssetCode);
            GameKit.UIUtil.TrySetTexture(LogoDetail, assetDictionary, entity.UnitLogoDetailTextureAssetCode);
            GameKit.UIUtil.TrySetTexture(StoryIcon, assetDictionary, entity.StoryIconTextureAssetCode);

            // Null entries in UserCards are skipped. Two cards sharing a CardId make Add throw an
            // ArgumentException, so the ids are expected to be distinct.
            Dictionary<int, UserCard> userCardDictionary = new Dictionary<int, UserCard>();
            foreach(var userCard in entity.UserCards)
            {
                if (userCard != null)
                {
                    userCardDictionary.Add(userCard.CardId, userCard);
                }
            }

            // A slot is filled only when its field is assigned and the entity's card id for that
            // slot is in the index. Otherwise the slot keeps whatever it showed before.
            // AssetDictionary is set before UserCard on each slot.
            if(card1 != null && userCardDictionary.ContainsKey(entity.Card1Id))
            {
                card1.AssetDictionary = assetDictionary;
                card1.UserCard = userCardDictionary[entity.Card1Id];
            }
            if(card2 != null && userCardDictionary.ContainsKey(entity.Card2Id))
            {
                card2.AssetDictionary = assetDictionary;
                card2.UserCard = userCardDictionary[entity.Card2Id];
            }
            if(card3 != null && userCardDictionary.ContainsKey(entity.Card3Id))
            {
                card3.AssetDictionary = assetDictionary;
                card3.UserCard = userCardDictionary[entity.Card3Id];
            }
            if(card4 != null && userCardDictionary.ContainsKey(entity.Card4Id))
            {
                card4.AssetDictionary = assetDictionary;
                card4.UserCard = userCardDictionary[entity.Card4Id];
            }
            if(card5 != null && userCardDictionary.ContainsKey(entity.Card5Id))
            {
                card5.AssetDictionary = assetDictionary;
                card5.UserCard = userCardDictionary[entity.Card5Id];
            }
            // The icons use the same id lookup as the card slots. Only unitCardIcon1 passes true
            // as the second Initialize argument; the other four pass false, and all five pass null
            // as the third.
            if(unitCardIcon1 != null && userCardDictionary.ContainsKey(entity.Card1Id))
            {
                unitCardIcon1.Initialize(userCardDictionary[entity.Card1Id],true, null, assetDictionary);
            }
            if(unitCardIcon2 != null && userCardDictionary.ContainsKey(entity.Card2Id))
            {
                unitCardIcon2.Initialize(userCardDictionary[entity.Card2Id],false, null, assetDictionary);
            }
            if(unitCardIcon3 != null && userCardDictionary.ContainsKey(entity.Card3Id))
            {
                unitCardIcon3.Initialize(userCardDictionary[entity.Card3Id],false, null, assetDictionary);
            }
            if(unitCardIcon4 != null && userCardDictionary.ContainsKey(entity.Card4Id))
            {
                unitCardIcon4.Initialize(userCardDictionary[entity.Card4Id],false, null, assetDictionary);
            }
            if(unitCardIcon5 != null && userCardDictionary.ContainsKey(entity.Card5Id))
            {
                unitCardIcon5.Initialize(userCardDictionary[entity.Card5Id],false, null, assetDictionary);
            }
        }
    }

    /// <summary>
    /// Unlike AfterBindEntityToView, this has no assetDictionary null check and touches only the
    /// five textures, not the card slots or labels. It reads the entity's asset codes, so an entity
    /// must already be bound.
    /// </summary>
    public void LoadLazyTexture()
    {
        GameKit.UIUtil.TrySetTextureLazy(Full, assetDictionary, entity.UnitFullTextureAssetCode);
        GameKit.UIUtil.TrySetTextureLazy(FullDetail, assetDictionary, entity.UnitFullDetailTextureAssetCode);
        GameKit.UIUtil.TrySetTextureLazy(Logo, assetDictionary, entity.UnitLogoTextureAssetCode);
        GameKit.UIUtil.TrySetTextureLazy(LogoDetail, assetDictionary, entity.UnitLogoDetailTextureAssetCode);
        GameKit.UIUtil.TrySetTextureLazy(StoryIcon, assetDictionary, entity.StoryIconTextureAssetCode);
    }
}
