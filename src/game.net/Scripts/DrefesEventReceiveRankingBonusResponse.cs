/*
 * Parses the reply sent after a Drefes event ranking bonus is received, which holds only the
 * updated event and the player's event record. Both have public setters.
 */
using System.Collections;
using GameKit;

//DrefesEventReceiveRankingBonusResponse
public class DrefesEventReceiveRankingBonusResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
    }

    public DrefesEventReceiveRankingBonusResponse() { }

    public DrefesEvent DrefesEvent { get; set; }
    public DrefesEventUser DrefesEventUser { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
    }

}
