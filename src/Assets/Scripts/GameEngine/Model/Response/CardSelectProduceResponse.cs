/*
 * Reads one UserCard from the "user_card" key of the response; no other data is parsed or derived.
 */
using System.Collections;
using GameKit;

public class CardSelectProduceResponse : ServerResponse
{
    public UserCard UserCard { get; private set; }

    class ValueKey
    {
        public static readonly string CardKey = "user_card";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.CardKey);
    }
}
