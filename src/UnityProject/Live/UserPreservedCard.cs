/*
 * Extends UserPreservedCardBase with Dance, Vocal and Perf values read as ints in AfterInitialize.
 * It adds two display helpers: a detail texture asset code looked up with UserCard's Detail key,
 * and a star sprite name chosen from CardsCount.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserPreservedCard : UserPreservedCardBase
{
    public int Dance { get; set; }
    public int Vocal { get; set; }
    public int Perf { get; set; }

    private class ValueKey
    {
        public static readonly string Dance = "dance";
        public static readonly string Vocal = "vocal";
        public static readonly string Perf = "perf";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Dance = dictionary.Value<int>(ValueKey.Dance);
        Vocal = dictionary.Value<int>(ValueKey.Vocal);
        Perf = dictionary.Value<int>(ValueKey.Perf);
    }

    public string CardDetailTextureAssetCode {
        get {
            return AssetCodeMap.AssetCode(UserCard.AssetCodeKey.Detail);
        }
    }

    /// <summary>
    /// Counts 2 to 5 map to star sprites; for example, 3 gives add_star_02 and 5 gives
    /// add_star_max. A count of 0 or 1, or any value outside 0 to 5, gives null.
    /// </summary>
    public string CardsCountSpriteName {
        get {
            switch (CardsCount) {
            case 0: return null;
            case 1: return null;
            case 2: return "add_star_01";
            case 3: return "add_star_02";
            case 4: return "add_star_03";
            case 5: return "add_star_max";
            default: return null;
            }
        }
    }
}
