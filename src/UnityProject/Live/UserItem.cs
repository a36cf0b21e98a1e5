/*
 * Extends UserItemBase with the referenced Item and a quest-usability flag, both read in
 * AfterInitialize. The expiry properties are derived from Item.EndedAt.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserItem : UserItemBase
{
    public Item Item { get; set; }
    public bool UsableInQuest { get; private set; }

    /// <summary>
    /// An EndedAt equal to default(DateTime) counts as no expiry, so a missing Item and an unset
    /// end time are treated alike, and ExpiredAt then returns default(DateTime).
    /// </summary>
    public bool HasExpiredAt {
        get {
            return Item != null && Item.EndedAt != default(DateTime);
        }
    }

    public DateTime ExpiredAt {
        get {
            if (Item != null) {
                if (Item.EndedAt != default(DateTime)) {
                    return Item.EndedAt;
                }

            }

            return default(DateTime);
        }
    }

    private class ValueKey
    {
        public static readonly string Item = "item";
        /// <summary>
        /// The trailing question mark is part of the key and must match the data exactly.
        /// </summary>
        public static readonly string UsableInQuest = "usable_in_quest?";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Item = dictionary.ConvertToEntity<Item>(ValueKey.Item);
        UsableInQuest = dictionary.Value<bool>(ValueKey.UsableInQuest);
    }
}
