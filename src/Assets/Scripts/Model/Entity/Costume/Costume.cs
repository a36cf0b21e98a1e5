/*
 * Adds a costume's unlock condition, converted in AfterInitialize from the nested
 * "unlock_condition_hash" entry.
 */
using System.Collections;
using GameKit;

public partial class Costume : CostumeBase
{
    private class ValueKey
    {
        public static readonly string UnlockConditionHash = "unlock_condition_hash";
    }

    public UnlockCondition UnlockCondition { get; set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        UnlockCondition = dictionary.ConvertToEntity<UnlockCondition>(ValueKey.UnlockConditionHash);
    }
}
