/*
 * Parses the benefit list reply, turning the array under campaigns into a list of Benefit
 * entities.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class BenefitListResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Campaigns = "campaigns";
    }
    #endregion

    public List<Benefit> Benefits { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        // Benefits is assigned only here, so it stays null until this hook runs.
        this.Benefits = dictionary.ConvertToEntityList<Benefit>(ValueKey.Campaigns);
    }
}
