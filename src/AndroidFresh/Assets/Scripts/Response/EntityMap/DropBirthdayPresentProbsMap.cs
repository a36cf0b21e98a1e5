/*
 * Fills the inherited map with drop probabilities keyed by present-type numbers, so "1" becomes
 * (PresentType)1; a null conversion adds nothing, and a non-numeric key makes int.Parse throw.
 */
using GameKit;
using System.Collections.Generic;

public class DropBirthdayPresentProbsMap : MapEntity<CharacterBirthday.PresentType, float>
{
    public DropBirthdayPresentProbsMap()
    {
    }

    public sealed override void Initialize(System.Collections.IDictionary dictionary)
    {
        var dic = dictionary.ToDictionary<float>();
        if (dic != null)
        {
            foreach (var value in dic)
            {
                map.Add((CharacterBirthday.PresentType)int.Parse(value.Key), value.Value);
            }
        }
    }
}
