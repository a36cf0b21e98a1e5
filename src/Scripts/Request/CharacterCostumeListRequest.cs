/*
 * Request for a character's costumes at /costumes, sending the character id and an optional page
 * number, and parsing the reply as CharacterCostumeListResponse.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class CharacterCostumeListRequest : ServerRequest
{
    #region ValueKey
    private class ValueKey
    {
        public static readonly string CharacterId = "character_id";
        public static readonly string Page = "page";
    }
    #endregion

    private int characterId;

    /// <summary>
    /// When left null, no page key is sent at all.
    /// </summary>
    public int? Page { get; set; }

    public CharacterCostumeListRequest(int characterId)
    {
        this.characterId = characterId;
    }

    public override string RequestPath
    {
        get
        {
            return "/costumes";
        }
    }

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        // Example: characterId 7 with Page 2 sends character_id "7" and page "2".
        dictionary.Add(ValueKey.CharacterId, characterId.ToString());
        if (Page != null)
        {
            dictionary.Add(ValueKey.Page, Page.Value.ToString());
        }
        return dictionary;
    }

    public override ServerResponse CreateResponse()
    {
        return new CharacterCostumeListResponse();
    }
}
