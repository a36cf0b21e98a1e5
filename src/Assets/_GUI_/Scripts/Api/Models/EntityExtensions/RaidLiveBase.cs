/*
 * Maps the state of one raid live from an IDictionary of snake_case keys onto typed properties.
 * Initialize reads ids, points, levels, timestamps and flags with Value<T>, and the four per-user
 * maps with ConvertToEntity<T>. The AfterInitialize hook is called last. Two extra-game properties
 * can be set only inside this class, so after Initialize they change only when Initialize runs
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class RaidLiveBase : IEntity
{
    /// <summary>
    /// Protected wire names, shared with subclasses so an AfterInitialize override can read further
    /// entries with matching keys.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string Id = "id";
        public static readonly string FirstAppealUserId = "first_appeal_user_id";
        public static readonly string LastAppealUserId = "last_appeal_user_id";
        public static readonly string MaxPt = "max_pt";
        public static readonly string CurrentPt = "current_pt";
        public static readonly string LiveId = "live_id";
        public static readonly string Level = "level";
        public static readonly string UsedLp = "used_lp";
        public static readonly string DiscoveredAt = "discovered_at";
        public static readonly string EscapedAt = "escaped_at";
        public static readonly string RefusedAt = "refused_at";
        public static readonly string AppealUserPtMap = "appeal_user_pt_map";
        public static readonly string ReceivedDiscoveryGiftMap = "received_discovery_gift_map";
        public static readonly string ReceivedAppealGiftMap = "received_appeal_gift_map";
        public static readonly string ReceivedFinalAppealGiftMap = "received_final_appeal_gift_map";
        public static readonly string ExtraGamePlayable = "extra_game_playable";
        public static readonly string ExtraGameBonusAppeared = "extra_game_bonus_appeared";
        public static readonly string ExtraGameBonusThreshold = "extra_game_bonus_threshold";
    }

    /// <summary>
    /// Id is a string here, unlike the int ids of the sibling entities, and is read with
    /// Value&lt;string&gt;.
    /// </summary>
    public string Id { get; set; }
    /// <summary>
    /// The first and last appeal user ids are strings, matching the string user ids used elsewhere
    /// in these entities.
    /// </summary>
    public string FirstAppealUserId { get; set; }
    public string LastAppealUserId { get; set; }
    /// <summary>
    /// MaxPt and CurrentPt are stored as read; this method does not clamp one against the other.
    /// </summary>
    public int MaxPt { get; set; }
    public int CurrentPt { get; set; }
    public int LiveId { get; set; }
    public int Level { get; set; }
    public int UsedLp { get; set; }
    /// <summary>
    /// Discovery, escape and refusal are three independent timestamps. This class does not derive a
    /// single status from them.
    /// </summary>
    public DateTime DiscoveredAt { get; set; }
    public DateTime EscapedAt { get; set; }
    public DateTime RefusedAt { get; set; }
    /// <summary>
    /// These four maps are nested objects, each converted into its own entity type from the
    /// sub-dictionary under its key.
    /// </summary>
    public AppealUserPtMap AppealUserPtMap { get; set; }
    public ReceivedDiscoveryGiftMap ReceivedDiscoveryGiftMap { get; set; }
    public ReceivedAppealGiftMap ReceivedAppealGiftMap { get; set; }
    public ReceivedFinalAppealGiftMap ReceivedFinalAppealGiftMap { get; set; }
    public bool ExtraGamePlayable { get; set; }
    /// <summary>
    /// These two properties have private setters, so only this class can assign them. A subclass
    /// overriding AfterInitialize can read them but not change them, unlike ExtraGamePlayable just
    /// above.
    /// </summary>
    public bool ExtraGameBonusAppeared { get;private set; }
    public int ExtraGameBonusThreshold { get; private set; }

    public void Initialize(IDictionary dictionary)
    {
        this.Id = dictionary.Value<string>(ValueKey.Id);
        this.FirstAppealUserId = dictionary.Value<string>(ValueKey.FirstAppealUserId);
        this.LastAppealUserId = dictionary.Value<string>(ValueKey.LastAppealUserId);
        this.MaxPt = dictionary.Value<int>(ValueKey.MaxPt);
        this.CurrentPt = dictionary.Value<int>(ValueKey.CurrentPt);
        this.LiveId = dictionary.Value<int>(ValueKey.LiveId);
        this.Level = dictionary.Value<int>(ValueKey.Level);
        this.UsedLp = dictionary.Value<int>(ValueKey.UsedLp);
        this.DiscoveredAt = dictionary.Value<DateTime>(ValueKey.DiscoveredAt);
        this.EscapedAt = dictionary.Value<DateTime>(ValueKey.EscapedAt);
        this.RefusedAt = dictionary.Value<DateTime>(ValueKey.RefusedAt);
        this.AppealUserPtMap = dictionary.ConvertToEntity<AppealUserPtMap>(ValueKey.AppealUserPtMap);
        this.ReceivedDiscoveryGiftMap = dictionary.ConvertToEntity<ReceivedDiscoveryGiftMap>(ValueKey.ReceivedDiscoveryGiftMap);
        this.ReceivedAppealGiftMap = dictionary.ConvertToEntity<ReceivedAppealGiftMap>(ValueKey.ReceivedAppealGiftMap);
        this.ReceivedFinalAppealGiftMap = dictionary.ConvertToEntity<ReceivedFinalAppealGiftMap>(ValueKey.ReceivedFinalAppealGiftMap);
        this.ExtraGamePlayable = dictionary.Value<bool>(ValueKey.ExtraGamePlayable);
        // Assigning the private-set properties works here because Initialize is a member of this
        // class.
        this.ExtraGameBonusAppeared = dictionary.Value<bool>(ValueKey.ExtraGameBonusAppeared);
        this.ExtraGameBonusThreshold = dictionary.Value<int>(ValueKey.ExtraGameBonusThreshold);
        // This is called after every assignment, including the private-set ones, so an override
        // sees the final values.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) { }
}
