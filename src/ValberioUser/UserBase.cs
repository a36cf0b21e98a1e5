/*
 * Holds the player's own profile state read from a keyed dictionary: ids and names, AP and LP with
 * their maximums and update times, level and experience, currencies and points, and the quest
 * leader card, room character, team and raid live ids. It also holds locale settings, a rank type,
 * a cleared flag and a story name. Initialize assigns all twenty-four properties in declaration
 * order, each from its ValueKey string via Value<T>, and only then calls AfterInitialize. No field
 * is a nested map or a list, so every value is a single int, string, bool or DateTime.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserBase : IEntity {

    /// <summary>
    /// Each string here is the exact dictionary key for the property with the same PascalCase name.
    /// A typo in a key leaves that property with whatever Value&lt;T&gt; yields for an entry it
    /// cannot find, so edit these strings with care.
    /// </summary>
    protected class ValueKey {
        public static readonly string Id                      = "id";
        public static readonly string Name                    = "name";
        public static readonly string Ap                      = "ap";
        public static readonly string MaxAp                   = "max_ap";
        public static readonly string ApUpdatedAt             = "ap_updated_at";
        public static readonly string Lp                      = "lp";
        public static readonly string MaxLp                   = "max_lp";
        public static readonly string LpUpdatedAt             = "lp_updated_at";
        public static readonly string Level                   = "level";
        public static readonly string Exp                     = "exp";
        public static readonly string GameStatusId            = "game_status_id";
        public static readonly string LoggedOn                = "logged_on";
        public static readonly string ProducePoint            = "produce_point";
        public static readonly string Coin                    = "coin";
        public static readonly string FeverPoint              = "fever_point";
        public static readonly string QuestLeaderCardId       = "quest_leader_card_id";
        public static readonly string RoomCharacterId         = "room_character_id";
        public static readonly string TeamId                  = "team_id";
        public static readonly string RaidLiveId              = "raid_live_id";
        public static readonly string Locale                  = "locale";
        public static readonly string Timezone                = "timezone";
        public static readonly string RankTypeId              = "rank_type_id";
        public static readonly string RookieMissionCleared    = "rookie_mission_cleared";
        public static readonly string StoryName               = "story_name";
    }

    /// <summary>
    /// This Id is a string, while the unit and skill entities use int ids. It therefore compares
    /// directly with the string UserId fields on the other user records.
    /// </summary>
    public string         Id                      { get; set; }
    public string         Name                    { get; set; }
    public int            Ap                      { get; set; }
    public int            MaxAp                   { get; set; }
    /// <summary>
    /// Ap, MaxAp and ApUpdatedAt are read independently, and nothing here checks that Ap stays at
    /// or below MaxAp; the same holds for the Lp trio.
    /// </summary>
    public DateTime       ApUpdatedAt             { get; set; }
    public int            Lp                      { get; set; }
    public int            MaxLp                   { get; set; }
    public DateTime       LpUpdatedAt             { get; set; }
    public int            Level                   { get; set; }
    public int            Exp                     { get; set; }
    public int            GameStatusId            { get; set; }
    public DateTime       LoggedOn                { get; set; }
    public int            ProducePoint            { get; set; }
    public int            Coin                    { get; set; }
    public int            FeverPoint              { get; set; }
    public int            QuestLeaderCardId       { get; set; }
    public int            RoomCharacterId         { get; set; }
    public int            TeamId                  { get; set; }
    /// <summary>
    /// RaidLiveId is read as a string, unlike the integer ids around it, so its entry is taken as
    /// text.
    /// </summary>
    public string         RaidLiveId              { get; set; }
    public string         Locale                  { get; set; }
    public string         Timezone                { get; set; }
    public int            RankTypeId              { get; set; }
    public bool           RookieMissionCleared    { get; set; }
    public string         StoryName               { get; set; }

    public void Initialize(IDictionary dictionary) {
        Id                      = dictionary.Value<System.String>(ValueKey.Id);
        Name                    = dictionary.Value<System.String>(ValueKey.Name);
        Ap                      = dictionary.Value<System.Int32>(ValueKey.Ap);
        MaxAp                   = dictionary.Value<System.Int32>(ValueKey.MaxAp);
        ApUpdatedAt             = dictionary.Value<System.DateTime>(ValueKey.ApUpdatedAt);
        Lp                      = dictionary.Value<System.Int32>(ValueKey.Lp);
        MaxLp                   = dictionary.Value<System.Int32>(ValueKey.MaxLp);
        LpUpdatedAt             = dictionary.Value<System.DateTime>(ValueKey.LpUpdatedAt);
        Level                   = dictionary.Value<System.Int32>(ValueKey.Level);
        Exp                     = dictionary.Value<System.Int32>(ValueKey.Exp);
        GameStatusId            = dictionary.Value<System.Int32>(ValueKey.GameStatusId);
        LoggedOn                = dictionary.Value<System.DateTime>(ValueKey.LoggedOn);
        ProducePoint            = dictionary.Value<System.Int32>(ValueKey.ProducePoint);
        Coin                    = dictionary.Value<System.Int32>(ValueKey.Coin);
        FeverPoint              = dictionary.Value<System.Int32>(ValueKey.FeverPoint);
        QuestLeaderCardId       = dictionary.Value<System.Int32>(ValueKey.QuestLeaderCardId);
        RoomCharacterId         = dictionary.Value<System.Int32>(ValueKey.RoomCharacterId);
        TeamId                  = dictionary.Value<System.Int32>(ValueKey.TeamId);
        RaidLiveId              = dictionary.Value<System.String>(ValueKey.RaidLiveId);
        Locale                  = dictionary.Value<System.String>(ValueKey.Locale);
        Timezone                = dictionary.Value<System.String>(ValueKey.Timezone);
        RankTypeId              = dictionary.Value<System.Int32>(ValueKey.RankTypeId);
        RookieMissionCleared    = dictionary.Value<System.Boolean>(ValueKey.RookieMissionCleared);
        StoryName               = dictionary.Value<System.String>(ValueKey.StoryName);

        // This is called after the last assignment, so an override can use any property above, as
        // well as keys this class does not read, from the same dictionary.
        AfterInitialize(dictionary);
    }

    /// <summary>
    /// The hook is empty by default, so a plain UserBase does nothing beyond the assignments in
    /// Initialize.
    /// </summary>
    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
