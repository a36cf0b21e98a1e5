/*
 * Carries a user's id and introduction text read from a dictionary, then calls the empty
 * AfterInitialize hook so subclasses can read more keys.
 */
using System.Collections;
namespace GameKit {
  public class UserSettingBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string Introduction = "introduction";
    }
    public UserSettingBase () {
    }
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      Introduction = dictionary.Value<string>(ValueKey.Introduction);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// This runs after both strings have been assigned.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public string Introduction{ get; set; }
  }
}
