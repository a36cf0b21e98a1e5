/*
 * Captures a card exchange result as public fields rather than properties: the user's current
 * cards, the ids read from "destroyed_card_ids" and the exchange point value as an int.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CardExchangeResponse : ServerResponse
{
    public List<UserCard> UserCards;

    public List<int> DestroyedUserCards;

    public int ExchangePoint;

    class ValueKey
    {
        public static readonly string CardsKey = "current_user_cards";
        public static readonly string DestroyedCardsKey = "destroyed_card_ids";
        public static readonly string ExchangePoint = "exchange_point";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.CardsKey);
        DestroyedUserCards = dictionary.List<int>(ValueKey.DestroyedCardsKey);
        ExchangePoint = dictionary.Value<int>(ValueKey.ExchangePoint);
    }
}
