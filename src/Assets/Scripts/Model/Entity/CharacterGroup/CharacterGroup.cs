/*
 * Reads the list of member character ids for a group in AfterInitialize.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public partial class CharacterGroup : CharacterGroupBase
{
    /// <summary>
    /// Protected, so subclasses can use its key too.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string CharacterIds = "character_ids";
    }

    public List<int> CharacterIds { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        CharacterIds = dictionary.List<int>(ValueKey.CharacterIds);
    }
}
