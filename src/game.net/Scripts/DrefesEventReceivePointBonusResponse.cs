/*
 * Parses the reply sent after a Drefes event point bonus is received. It holds the updated event
 * and player record, how many point bonuses are still receivable, and the story this unlocks.
 * AfterInitialize converts each of the four keys.
 */
using System.Collections;
using GameKit;

//DrefesEventReceivePointBonusResponse
public class DrefesEventReceivePointBonusResponse : ServerResponse
{
    private class ValueKey
    {
        public static readonly string DrefesEvent = "drefes_event";
        public static readonly string DrefesEventUser = "drefes_event_user";
        public static readonly string ReceivablePointBonusCount = "receivable_point_bonus_count";
        public static readonly string UnlockedStory = "unlocked_story";
    }

    public DrefesEventReceivePointBonusResponse() { }

    public DrefesEvent DrefesEvent { get; set; }
    public DrefesEventUser DrefesEventUser { get; set; }
    /// <summary>
    /// Only this count has a private setter; the event, user and story can be reassigned by callers
    /// after parsing.
    /// </summary>
    public int ReceivablePointBonusCount { get; private set; }
    public Story UnlockedStory { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        DrefesEvent = dictionary.ConvertToEntity<DrefesEvent>(ValueKey.DrefesEvent);
        DrefesEventUser = dictionary.ConvertToEntity<DrefesEventUser>(ValueKey.DrefesEventUser);
        ReceivablePointBonusCount = dictionary.Value<int>(ValueKey.ReceivablePointBonusCount);
        // The unlocked story is converted like any other entity.
        UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
    }
}
