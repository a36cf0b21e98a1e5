/*
 * Reads a server response dictionary and converts the entry under its lookup key into a UserCard,
 * exposed read-only once set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResponseTemplate : ServerResponse
{
    public UserCard UserCard { get; private set; }

    private class ValueKey
    {
        public static readonly string Key = "key";
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UserCard = dictionary.ConvertToEntity<UserCard>(ValueKey.Key);
    }
}
