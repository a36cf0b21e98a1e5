/*
 * Parses a costume detail reply, reading the object under the key name key as a UserCard entity.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class CostumeDetailResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Key = "key";
    }
    #endregion

    public UserCard UserCard { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
    }
}
