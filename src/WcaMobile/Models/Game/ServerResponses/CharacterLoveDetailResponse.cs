/*
 * Reads a character, its love state and the related list of user cards from the response
 * dictionary, each under its own key.
 */
using System.Collections;
using System.Collections.Generic;

public class CharacterLoveDetailResponse : ServerResponse
{
    public Character Character { get; private set; }

    public UserCharacterLove UserCharacterLove { get; private set; }

    public List<UserCard> UserCards { get; private set; }

    protected override void AfterInitialize ( IDictionary dictionary ) {
        Character = dictionary.ConvertToEntity<Character> (ValueKey.Character);
        UserCharacterLove = dictionary.ConvertToEntity<UserCharacterLove> (ValueKey.CharacterLove);
        // Read as a list under "user_cards"; no filtering or matching against the character is
        // done here.
        UserCards = dictionary.ConvertToEntityList<UserCard> (ValueKey.UserCards);
    }

    private class ValueKey {
        public static readonly string Character = "character";
        public static readonly string CharacterLove = "character_love";
        public static readonly string UserCards = "user_cards";
    }
}
