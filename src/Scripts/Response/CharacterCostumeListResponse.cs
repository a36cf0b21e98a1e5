/*
 * Parses a character costume list reply into the character, the list of its costumes and the
 * paging state.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class CharacterCostumeListResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Character = "character";
        public static readonly string Costumes = "costumes";
        public static readonly string Pagination = "costume_pagination";
    }
    #endregion

    public Character Character { get; private set; }

    public List<Costume> Costumes { get; private set; }

    public Pagination Pagination { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
        this.Costumes = dictionary.ConvertToEntityList<Costume>(ValueKey.Costumes);
        // Paging is read from the costume_pagination key, not from a key named pagination.
        this.Pagination = dictionary.ConvertToEntity<Pagination>(ValueKey.Pagination);
    }
}
