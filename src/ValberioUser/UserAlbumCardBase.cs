/*
 * Holds one user's album entry for a single card, identified by UserId and CardId, with four flags
 * named for the normal, evolution and signed variants. Initialize reads each flag and timestamp by
 * its ValueKey string and then calls AfterInitialize with the same dictionary, so an override sees
 * every property already filled.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserAlbumCardBase : IEntity {

    /// <summary>
    /// The class is protected so a subclass's AfterInitialize can reuse these key strings. Each
    /// string must match the dictionary entry name exactly, because the lookup is by string.
    /// </summary>
    protected class ValueKey {
        public static readonly string UserId                = "user_id";
        public static readonly string CardId                = "card_id";
        public static readonly string Normal                = "normal";
        public static readonly string Evolution             = "evolution";
        public static readonly string SignedNormal          = "signed_normal";
        public static readonly string SignedEvolution       = "signed_evolution";
        public static readonly string UpdatedAt             = "updated_at";
        public static readonly string CreatedAt             = "created_at";
    }

    public string    UserId               { get; set; }
    public int       CardId               { get; set; }
    public bool      Normal               { get; set; }
    public bool      Evolution            { get; set; }
    public bool      SignedNormal         { get; set; }
    public bool      SignedEvolution      { get; set; }
    public DateTime  UpdatedAt            { get; set; }
    public DateTime  CreatedAt            { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                  = dictionary.Value<System.String>(ValueKey.UserId);
        CardId                  = dictionary.Value<System.Int32>(ValueKey.CardId);
        Normal                  = dictionary.Value<System.Boolean>(ValueKey.Normal);
        Evolution               = dictionary.Value<System.Boolean>(ValueKey.Evolution);
        SignedNormal            = dictionary.Value<System.Boolean>(ValueKey.SignedNormal);
        SignedEvolution         = dictionary.Value<System.Boolean>(ValueKey.SignedEvolution);
        UpdatedAt               = dictionary.Value<System.DateTime>(ValueKey.UpdatedAt);
        CreatedAt               = dictionary.Value<System.DateTime>(ValueKey.CreatedAt);

        // This call comes last on purpose; placed above the assignments, it would let an override
        // read properties still at their defaults.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
