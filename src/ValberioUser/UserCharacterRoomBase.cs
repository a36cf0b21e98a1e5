/*
 * Holds one user's room setup for one character: costume, background with its time type, bgm and a
 * second character, all as integer ids. Initialize reads each id by its ValueKey string through
 * Value<T>, then calls AfterInitialize, so a subclass sees every id already set.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserCharacterRoomBase : IEntity {

    protected class ValueKey {
        public static readonly string UserId                    = "user_id";
        public static readonly string CharacterId               = "character_id";
        public static readonly string CostumeId                 = "costume_id";
        /// <summary>
        /// BackgroundId and BackgroundTimeTypeId come from separate keys and are stored
        /// independently, with no check that they belong together.
        /// </summary>
        public static readonly string BackgroundId              = "background_id";
        public static readonly string BackgroundTimeTypeId      = "background_time_type_id";
        public static readonly string BgmId                     = "bgm_id";
        public static readonly string SecondCharacterId         = "second_character_id";
    }

    public string         UserId                  { get; set; }
    public int            CharacterId             { get; set; }
    public int            CostumeId               { get; set; }
    public int            BackgroundId            { get; set; }
    public int            BackgroundTimeTypeId    { get; set; }
    public int            BgmId                   { get; set; }
    /// <summary>
    /// SecondCharacterId is an int like CharacterId. Initialize does not compare the two, so equal
    /// values pass through unchanged.
    /// </summary>
    public int            SecondCharacterId       { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                  = dictionary.Value<System.String>(ValueKey.UserId);
        CharacterId             = dictionary.Value<System.Int32>(ValueKey.CharacterId);
        CostumeId               = dictionary.Value<System.Int32>(ValueKey.CostumeId);
        BackgroundId            = dictionary.Value<System.Int32>(ValueKey.BackgroundId);
        BackgroundTimeTypeId    = dictionary.Value<System.Int32>(ValueKey.BackgroundTimeTypeId);
        BgmId                   = dictionary.Value<System.Int32>(ValueKey.BgmId);
        SecondCharacterId       = dictionary.Value<System.Int32>(ValueKey.SecondCharacterId);

        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
