/*
 * Parses the reply to redeeming a campaign: the object under campaign becomes a Benefit, and the
 * one under user_present becomes a Present.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class BenefitReceiveResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Campaign = "campaign";
        public static readonly string UserPresent = "user_present";
    }
    #endregion

    public Benefit Benefit { get; private set; }

    public Present UserPresent { get; private set; }

    /// <summary>
    /// Both properties are assigned only in this hook.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Benefit = dictionary.ConvertToEntity<Benefit>(ValueKey.Campaign);
        this.UserPresent = dictionary.ConvertToEntity<Present>(ValueKey.UserPresent);
    }
}
