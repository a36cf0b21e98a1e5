/*
 * Holds a daily login bonus's description and present, then calls a virtual hook that subclasses
 * can override.
 */
using System.Collections;
using GameKit;

public class DailyLoginBonus : IEntity
{
    protected class ValueKey
    {
        public static readonly string Description = "description";
        public static readonly string UserPresent = "user_present";
    }

    public string Description { get; set; }
    public UserPresent UserPresent { get; set; }

    public void Initialize(IDictionary dictionary)
    {
        Description = dictionary.Value<string>(ValueKey.Description);
        UserPresent = dictionary.ConvertToEntity<UserPresent>(ValueKey.UserPresent);
        // Runs last, so an override sees Description and UserPresent already set.
        AfterInitialize(dictionary);
    }

    protected virtual void AfterInitialize(IDictionary dictionary)
    {
    }
}
