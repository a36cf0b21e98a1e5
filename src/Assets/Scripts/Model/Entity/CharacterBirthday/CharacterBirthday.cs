/*
 * Adds the related character, costume, voices and rule image codes to a birthday record. They are
 * read in AfterInitialize from nested entries of the dictionary passed to it.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public partial class CharacterBirthday : CharacterBirthdayBase
{
    private class ValueKey
    {
        public static readonly string Character = "character";
        public static readonly string Costume = "costume";
        public static readonly string Voices = "voices";
        public static readonly string RuleImageAssetCodes = "rule_image_asset_codes";
    }

    public Character Character { get; private set; }
    public Costume Costume { get; private set; }
    public List<Voice> Voices { get; private set; }
    public List<string> RuleImageAssetCodes { get; set; }

    /// <summary>
    /// Nested objects go through ConvertToEntity and ConvertToEntityList, while the rule image
    /// codes are read as a plain string list.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
    {
        Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
        Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
        Voices = dictionary.ConvertToEntityList<Voice>(ValueKey.Voices);
        RuleImageAssetCodes = dictionary.List<string>(ValueKey.RuleImageAssetCodes);
    }
}
