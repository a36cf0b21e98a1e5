/*
 * Adds a user's campaign point total and the next point bonus to the base record, both read in the
 * post-initialization hook.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class CampaignUser : CampaignUserBase
{
    protected class ValueKey
    {
        public static readonly string Point = "point";
        public static readonly string NextBonus = "next_bonus";
    }

    public int Point { get; set; }

    public PointBonus NextBonus { get; set; }

    /// <summary>
    /// Returns -1 when no next bonus is set, so callers can tell "none" apart from a real point
    /// value.
    /// </summary>
    public int NextBonusPoint { get { return NextBonus != null ? NextBonus.Point : -1; } }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Point = dictionary.Value<int>(ValueKey.Point);

        NextBonus = dictionary.ConvertToEntity<PointBonus>(ValueKey.NextBonus);
    }
}
