/*
 * Parses the reply to receiving raid live gifts into the raid live under raid_live and the list of
 * gifts under gifts.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class RaidLiveReceiveGiftsResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string RaidLive = "raid_live";
        public static readonly string Gifts = "gifts";
    }
    #endregion

    public RaidLive RaidLive { get; private set; }

    public List<Gift> Gifts { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.RaidLive = dictionary.ConvertToEntity<RaidLive>(ValueKey.RaidLive);
        this.Gifts = dictionary.ConvertToEntityList<Gift>(ValueKey.Gifts);
    }
}
