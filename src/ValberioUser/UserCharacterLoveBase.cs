/*
 * Holds one user's affection data for one character: a rank, a total point count and two nested
 * maps. Initialize reads the scalars through Value<T> and builds the card-id love map and the
 * received rank bonus map through ConvertToEntity. It then calls AfterInitialize with the same
 * dictionary.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using GameKit;

public class UserCharacterLoveBase : IEntity {

    protected class ValueKey {
        public static readonly string UserId                = "user_id";
        public static readonly string CharacterId           = "character_id";
        public static readonly string Rank                  = "rank";
        public static readonly string TotalPoint            = "total_point";
        public static readonly string CardIdLoveMap         = "card_id_love_map";
        public static readonly string ReceivedRankBonusMap  = "received_rank_bonus_map";
    }

    public string                   UserId                   { get; set; }
    public int                      CharacterId              { get; set; }
    /// <summary>
    /// Rank and TotalPoint are both read as given. Initialize does not derive the rank from the
    /// points or check that the two agree.
    /// </summary>
    public int                      Rank                     { get; set; }
    public int                      TotalPoint               { get; set; }
    public CardIdLoveMap            CardIdLoveMap            { get; set; }
    public ReceivedRankBonusMap     ReceivedRankBonusMap     { get; set; }

    public void Initialize(IDictionary dictionary) {
        UserId                  = dictionary.Value<System.String>(ValueKey.UserId);
        CharacterId             = dictionary.Value<System.Int32>(ValueKey.CharacterId);
        Rank                    = dictionary.Value<System.Int32>(ValueKey.Rank);
        TotalPoint              = dictionary.Value<System.Int32>(ValueKey.TotalPoint);
        CardIdLoveMap           = dictionary.ConvertToEntity<CardIdLoveMap>(ValueKey.CardIdLoveMap);
        ReceivedRankBonusMap    = dictionary.ConvertToEntity<ReceivedRankBonusMap>(ValueKey.ReceivedRankBonusMap);

        // This runs after both maps are built, so an override can read them.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary) {}
}
