/*
 * Records which voice a user owns, with its creation and update times, by reading four keyed
 * values from a dictionary and then invoking the AfterInitialize extension hook.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserVoiceBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string VoiceId = "voice_id";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string CreatedAt = "created_at";
    }
    public UserVoiceBase () {
    }
    /// <summary>
    /// UserId is read as a string and VoiceId as an int; the two DateTime fields come through the
    /// same typed Value lookup.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      VoiceId = dictionary.Value<int>(ValueKey.VoiceId);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      AfterInitialize(dictionary);
    }
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public int VoiceId{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public DateTime CreatedAt{ get; set; }
  }
}
