/*
 * Parses the reply sent after a Drefes event battle finishes. It holds the updated event and
 * player record, the presents received, and two integers for the points and the matching score
 * gained. AfterInitialize reads each key once, and no value is derived from another.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventBattleResultResponse
public class DrefesEventBattleResultResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string ReceivedPresents = "received_presents";
        public static readonly string GotPoint = "got_point";
        public static readonly string GotMatchingScore = "got_matching_score";
    }

    public DrefesEventBattleResultResponse() { }

    public DrefesEvent DrefesEvent { get; private set; }
    public DrefesEventUser DrefesEventUser { get; private set; }
    public List<Present> ReceivedPresents { get; private set; }
    public int GotPoint { get; private set; }
    public int GotMatchingScore { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        // Presents are converted one entity per array element, so an empty array gives an empty
        // list.
        ReceivedPresents = dictionary.ConvertToEntityList<Present>(ValueKey.ReceivedPresents);
        // The two gains are read as plain ints; any scaling or summing happens in whatever code
        // reads them.
        GotPoint = dictionary.Value<int>(ValueKey.GotPoint);
        GotMatchingScore = dictionary.Value<int>(ValueKey.GotMatchingScore);
    }
}
