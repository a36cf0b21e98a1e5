/*
 * Holds one card from a server reply, converting the "card" entry into a Card entity when
 * AfterInitialize runs.
 */
using System.Collections;
using GameKit;

//DevCardImageResponse
public class DevCardImageResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string Card = "card";
    }

    public DevCardImageResponse() { }

    public Card Card { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Card = dictionary.ConvertToEntity<Card>(ValueKey.Card);
    }
}
