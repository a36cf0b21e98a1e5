/*
 * Reads the character list and attaches notice data by string id, copying each notice count onto
 * its character. It then builds LazyAssetCodes from each character's codes for the keys given in
 * LazyAssetCodeKeys. When no keys are set, it builds an empty list instead.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class CharacterListResponse : ServerResponse
{
    public List<Character> Characters { get; private set; }

    /// <summary>
    /// Must be assigned before AfterInitialize runs; otherwise no asset codes are collected.
    /// </summary>
    public IEnumerable<string> LazyAssetCodeKeys { get; set; }

    public Dictionary<Character, UserCharacterNotice> UserCharacterNoticeMap { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Characters = dictionary.ConvertToEntityList<Character> (ValueKey.Characters);
        UserCharacterNoticeMap = new Dictionary<Character, UserCharacterNotice> ();
        var noticeMap = dictionary.ConvertToEntityDictionary<UserCharacterNotice> (ValueKey.UserCharacterNoticeMap);

        foreach (var character in Characters) {
            // Same matching as the other-schools list: the lookup key is Id.ToString(), and
            // characters that have no notice are left out of UserCharacterNoticeMap.
            if (noticeMap.ContainsKey (character.Id.ToString ())) {
                UserCharacterNoticeMap [character] = noticeMap [character.Id.ToString ()];
                character.NoticeCount = noticeMap [character.Id.ToString ()].NoticeCount;
            }
        }

        if (LazyAssetCodeKeys == null) {
            LazyAssetCodes = new List<string> ();
        } else {
            // SelectMany is lazy, so GetAssetCodes runs only when LazyAssetCodes is enumerated,
            // against the Characters list and keys as they are at that time.
            LazyAssetCodes = Characters.SelectMany (character => character.GetAssetCodes (LazyAssetCodeKeys));
        }
    }

    private class ValueKey {
        public static readonly string Characters = "characters";
        public static readonly string UserCharacterNoticeMap = "character_notice_map";
    }
}
