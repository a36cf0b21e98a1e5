/*
 * Reads a card's event progress fields from a dictionary in its constructor and renders Num
 * against EventsCount as a short progress label.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CardEventInfo
{
    private class ValueKey
    {
        public static readonly string Ratio       = "ratio";
        public static readonly string Trusts      = "trusts";
        public static readonly string Num         = "num";
        public static readonly string EventsCount = "events_count";
        public static readonly string Clear       = "clear";
    }

    /// <summary>
    /// All properties are filled here; there is no parameterless constructor, so an instance always
    /// starts from a dictionary.
    /// </summary>
    public CardEventInfo(IDictionary dictionary)
    {
        Ratio       = dictionary.Value<float>(ValueKey.Ratio);
        Trusts      = dictionary.List<int>(ValueKey.Trusts);
        Num         = dictionary.Value<int>(ValueKey.Num);
        EventsCount = dictionary.Value<int>(ValueKey.EventsCount);
        Clear       = dictionary.Value<bool>(ValueKey.Clear);
    }

    public float Ratio       { get; set; }
    public List<int> Trusts  { get; set; }
    public int Num           { get; set; }
    public int EventsCount   { get; set; }
    public bool Clear        { get; set; }

    public string ProgressText()
    {
        // Num 3 and EventsCount 10 give "(3/10)"; there is no bounds check, so a Num above
        // EventsCount prints as is.
        return string.Format("({0}/{1})", this.Num.ToString(), this.EventsCount.ToString());
    }
}
