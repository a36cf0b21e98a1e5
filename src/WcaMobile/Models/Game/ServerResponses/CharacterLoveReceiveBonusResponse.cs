/*
 * Reads a character, its love state and a single love bonus from the response dictionary, each
 * under its own key.
 */
using System.Collections;

public class CharacterLoveReceiveBonusResponse : ServerResponse
{
    public Character Character { get; set; }

    public UserCharacterLove CharacterLove { get; set; }

    public LoveBonus LoveBonuse { get; set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        CharacterLove = dictionary.ConvertToEntity<UserCharacterLove> (ValueKey.CharacterLove);
        // The property and key names are used exactly as the response defines them; a renamed key
        // would leave this property unset.
        LoveBonuse = dictionary.ConvertToEntity<LoveBonus> (ValueKey.LoveBonuse);
    }

    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterLove = "character_love";
        public static readonly string LoveBonuse = "love_bonuse";
    }
}
