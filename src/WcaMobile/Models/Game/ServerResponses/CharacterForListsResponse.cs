/*
 * Reads the list of CharacterForList entries and gathers their texture asset codes into
 * LazyAssetCodes. Only codes that are neither null nor empty are kept.
 */
using System.Collections.Generic;
using System.Collections;

public class CharacterForListsResponse : ServerResponse
{
    public List<CharacterForList> CharacterForLists { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        CharacterForLists = dictionary.ConvertToEntityList<CharacterForList> (ValueKey.CharacterForLists);

        // For each entry, the codes are taken in the order icon, list, unit icon, with blanks
        // skipped. For example, one entry with all three codes plus one entry with only a list
        // code gives four codes.
        var lazyAssetCodes = new List<string> ();
        foreach (var characterForList in CharacterForLists) {
            if (!string.IsNullOrEmpty (characterForList.CharacterIconTextureAssetCode)) {
                lazyAssetCodes.Add (characterForList.CharacterIconTextureAssetCode);
            }
            if (!string.IsNullOrEmpty (characterForList.CharacterListTextureAssetCode)) {
                lazyAssetCodes.Add (characterForList.CharacterListTextureAssetCode);
            }
            if (!string.IsNullOrEmpty (characterForList.CharacterUnitIconTextureAssetCode)) {
                lazyAssetCodes.Add (characterForList.CharacterUnitIconTextureAssetCode);
            }
        }
        LazyAssetCodes = lazyAssetCodes;
    }

    private class ValueKey {
        public static readonly string CharacterForLists = "character_for_lists";
    }
}
