/*
 * Reads the "character_first_names" array of a server reply into a string list. The list is
 * assigned only in AfterInitialize, and its setter is private, so outside code cannot replace it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DevCharacterFirstNameResponse
public class DevCharacterFirstNameResponse : ServerResponse
{
   private class ValueKey
   {
       public static readonly string CharacterFirstNames = "character_first_names";
   }

    public DevCharacterFirstNameResponse() { }

    public List<string> CharacterFirstNames { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterFirstNames = dictionary.List<string>(ValueKey.CharacterFirstNames);
    }
}
