/*
 * Parses the reply to a raid live unit update, turning the array under units into a list of Unit
 * entities.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class RaidLiveUnitUpdateAllResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Units = "units";
    }
    #endregion

    public List<Unit> Units { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Units = dictionary.ConvertToEntityList<Unit>(ValueKey.Units);
    }
}
