/*
 * Reads the user's card list and a special-effects map read from "card_id_special_effects_map". It
 * then gathers deferred asset codes from every card, but only when the caller has set
 * LazyAssetCodeKeys beforehand.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameKit;

public class CardListResponse : ServerResponse
{
    public List<UserCard> UserCards { get; private set; }
    public CardIdSpecialEffectsMap CardIdSpecialEffectsMap { get; private set; }

    public IEnumerable<string> LazyAssetCodeKeys { get; set; }

    class ValueKey
    {
        public static readonly string CardsKey = "user_cards";
        public static readonly string CardIdSpecialEffectsMap = "card_id_special_effects_map";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.CardsKey);
        CardIdSpecialEffectsMap = dictionary.ConvertToEntity<CardIdSpecialEffectsMap>(ValueKey.CardIdSpecialEffectsMap);

        if (LazyAssetCodeKeys == null)
        {
            LazyAssetCodes = new List<string>();
        }
        else
        {
            // SelectMany is deferred, so GetLazyAssetCodes runs for each card only when
            // LazyAssetCodes is enumerated, using LazyAssetCodeKeys as it stands at that moment.
            // No eager keys are passed.
            LazyAssetCodes = UserCards.SelectMany(userCard => userCard.GetLazyAssetCodes(LazyAssetCodeKeys, null));
        }
    }
}
