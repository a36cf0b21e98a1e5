/*
 * Holds the result of a preserve request: the user's current cards from "current_user_cards" and
 * the preserved count as an int. Both are read straight from the response, and nothing is derived.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CardPreserveResponse : ServerResponse
{
    public List<UserCard> UserCards { get; private set; }

    public int PreservedCardsCount { get; private set; }

    class ValueKey
    {
        public static readonly string CardsKey = "current_user_cards";
        public static readonly string PreservedCardsCount = "preserved_cards_count";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCards = dictionary.ConvertToEntityList<UserCard>(ValueKey.CardsKey);
        PreservedCardsCount = dictionary.Value<int>(ValueKey.PreservedCardsCount);
    }
}
