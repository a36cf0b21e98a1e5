/*
 * Parses one page of Drefes event point bonuses. It holds the event, the player's record, how many
 * point bonuses can be received, the bonus list, the current page number and the total page count.
 * AfterInitialize reads every key in turn.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DrefesEventPointBonusesResponse
public class DrefesEventPointBonusesResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
        public static readonly string Bonuses = "bonuses";
        public static readonly string Page = "page";
        public static readonly string TotalPageCount = "total_page_count";
    }

    public DrefesEventPointBonusesResponse() { }

    /// <summary>
    /// Most properties here have public setters, so callers can replace them after parsing;
    /// ReceivablePointBonusCount alone keeps a private setter.
    /// </summary>
    public DrefesEvent DrefesEvent { get; set; }
    public DrefesEventUser DrefesEventUser { get; set; }
    public int ReceivablePointBonusCount { get; private set; }
    public List<PointBonus> Bonuses { get; set; }
    public int Page { get; set; }
    public int TotalPageCount { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
        Bonuses = dictionary.ConvertToEntityList<PointBonus>(ValueKey.Bonuses);
        // Page and TotalPageCount are read as given; no range check ties Page to TotalPageCount.
        Page = dictionary.Value<int>(ValueKey.Page);
        TotalPageCount = dictionary.Value<int>(ValueKey.TotalPageCount);
    }

}
