/*
 * Parses a costume list reply into two lists: the costumes under costumes and the user costume
 * records under user_costumes.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;


[Serializable]
public class CostumeListResponse : ServerResponse
{
    #region Value Key
    private class ValueKey
    {
        public static readonly string Costumes = "costumes";
        public static readonly string UserCostumes = "user_costumes";
        public static readonly string CharacterCostumePagination = "character_costume_pagination";
    }
    #endregion

    public List<Costume> Costumes { get; private set; }

    public List<UserCostume> UserCostumes { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        this.Costumes = dictionary.ConvertToEntityList<Costume>(ValueKey.Costumes);
        // The two lists are read independently; nothing here links a UserCostume to a Costume.
        this.UserCostumes = dictionary.ConvertToEntityList<UserCostume>(ValueKey.UserCostumes);
    }
}
