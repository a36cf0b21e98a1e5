/*
 * Fills the inherited map from a dictionary of counts keyed by present-type numbers, so key "2"
 * becomes (PresentType)2; a null conversion adds nothing, and a non-numeric key makes int.Parse
 * throw.
 */
using GameKit;
using System.Collections.Generic;

public class BirthdayPresentsCountMap : MapEntity<CharacterBirthday.PresentType, int>
{
    public BirthdayPresentsCountMap()
    {
    }

    public sealed override void Initialize(System.Collections.IDictionary dictionary)
    {
        var dic = dictionary.ToDictionary<int>();
        if (dic != null)
        {
            foreach (var value in dic)
            {
                map.Add((CharacterBirthday.PresentType)int.Parse(value.Key), value.Value);
            }
        }
    }
}
