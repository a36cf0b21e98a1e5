/*
 * Reads the other-schools character list, a notice map and a raw list of background asset codes.
 * AfterInitialize then matches notices to characters by id. Each match is stored in
 * UserCharacterNoticeMap keyed by the Character object, and the notice count is copied onto the
 * character itself.
 */
using System.Collections.Generic;
using System.Collections;
using GameKit;

public class CharacterListOtherSchoolsResponse : ServerResponse
{
    public List<Character> Characters { get; private set; }

    public Dictionary<Character, UserCharacterNotice> UserCharacterNoticeMap { get; private set; }

    public List<string> BackgroundAssetCodes { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Characters = dictionary.ConvertToEntityList<Character> (ValueKey.Characters);
        UserCharacterNoticeMap = new Dictionary<Character, UserCharacterNotice> ();
        var noticeMap = dictionary.ConvertToEntityDictionary<UserCharacterNotice> (ValueKey.UserCharacterNoticeMap);
        BackgroundAssetCodes = dictionary.List<string> (ValueKey.BackgroundAssetCodes);

        // The notice map is keyed by the character id as a string, so character 12 looks up "12".
        // Characters with no entry get no map entry and keep their NoticeCount unchanged.
        foreach (var character in Characters) {
            if (noticeMap.ContainsKey (character.Id.ToString ())) {
                UserCharacterNoticeMap [character] = noticeMap [character.Id.ToString ()];
                character.NoticeCount = noticeMap [character.Id.ToString ()].NoticeCount;
            }
        }
    }

    private class ValueKey {
        public static readonly string Characters = "characters";
        public static readonly string UserCharacterNoticeMap = "character_notice_map";
        public static readonly string BackgroundAssetCodes = "background_asset_codes";
    }
}
