/*
 * Extends UserLoginBonusBase with the login bonus and its content; the character, costume, voice
 * and story attached to it; the character, costume and voice of the next bonus; and a day count.
 * AfterInitialize converts each nested entry into its entity type and reads DayCount as an int.
 * The conversions are independent of one another, so their order does not matter.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;

using GameKit;

public class UserLoginBonus : UserLoginBonusBase
{
    public LoginBonus LoginBonus { get; set; }
    public Content Bonus { get; set; }
    public Character Character { get; set; }
    public Costume Costume { get; set; }
    public Voice Voice { get; set; }
    public Character NextBonusCharacter { get; set; }
    public Costume NextBonusCostume { get; set; }
    public Voice NextVoice { get; set; }
    public Story Story { get; set; }

    public int DayCount { get; set; }

    private class ValueKey
    {
        public static readonly string LoginBonus = "login_bonus";
        public static readonly string Bonus = "bonus";
        public static readonly string Character = "character";
        public static readonly string Costume = "costume";
        public static readonly string Voice = "voice";
        public static readonly string NextBonusCharacter = "next_bonus_character";
        public static readonly string NextBonusCostume = "next_bonus_costume";
        public static readonly string NextVoice = "next_voice";
        public static readonly string Story = "story";
        public static readonly string DayCount = "day_count";
    }

    /// <summary>
    /// Every property has a public setter, so the values read here can be replaced afterwards by
    /// other code.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
    {
        LoginBonus = dictionary.ConvertToEntity<LoginBonus>(ValueKey.LoginBonus);
        Bonus = dictionary.ConvertToEntity<Content>(ValueKey.Bonus);
        Character = dictionary.ConvertToEntity<Character>(ValueKey.Character);
        Costume = dictionary.ConvertToEntity<Costume>(ValueKey.Costume);
        Voice = dictionary.ConvertToEntity<Voice>(ValueKey.Voice);
        NextBonusCharacter = dictionary.ConvertToEntity<Character>(ValueKey.NextBonusCharacter);
        NextBonusCostume = dictionary.ConvertToEntity<Costume>(ValueKey.NextBonusCostume);
        NextVoice = dictionary.ConvertToEntity<Voice>(ValueKey.NextVoice);
        Story = dictionary.ConvertToEntity<Story>(ValueKey.Story);
        DayCount = dictionary.Value<int>(ValueKey.DayCount);
    }
}
