/*
 * Parses the ranking bonus list of a Drefes event, along with the event and the player's record.
 * AfterInitialize converts each of the three keyed entries.
 */
using GameKit;
using System.Collections;
using System.Collections.Generic;

//DrefesEventRankingBonusesResponse
public class DrefesEventRankingBonusesResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string Bonuses = "bonuses";
    }

    public DrefesEventRankingBonusesResponse() { }

    /// <summary>
    /// All three properties have public setters, so other code may replace them after parsing.
    /// </summary>
    public DrefesEvent DrefesEvent { get; set; }
    public DrefesEventUser DrefesEventUser { get; set; }
    public List<DrefesEventRankingBonus> Bonuses { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        Bonuses = dictionary.ConvertToEntityList<DrefesEventRankingBonus>(ValueKey.Bonuses);
    }

}
