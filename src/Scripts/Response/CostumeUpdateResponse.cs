/*
 * Parses the reply to a costume update, reading the object under costume into a Costume entity.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class CostumeUpdateResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Costume = "costume";
    }
    #endregion

    public Costume Costume { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
    }
}
