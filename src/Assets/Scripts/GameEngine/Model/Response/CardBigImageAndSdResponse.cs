/*
 * Reads a single Card from the "card" key of the response and derives nothing from it.
 */
using System.Collections;
using GameKit;

public class CardBigImageAndSdResponse : ServerResponse
{
    public Card Card { get; private set; }

    class ValueKey
    {
        public readonly static string Card = "card";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Card = dictionary.ConvertToEntity<Card>(ValueKey.Card);
    }
}
