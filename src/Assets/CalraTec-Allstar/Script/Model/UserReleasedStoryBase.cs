/*
 * Maps a user's released-story record from a dictionary. Initialize copies seven keyed values into
 * typed properties and then invokes AfterInitialize, which does nothing here but lets a subclass
 * extend loading.
 */
using System;
using System.Collections;
namespace GameKit {
  public class UserReleasedStoryBase : GameKit.IEntity {
    protected class ValueKey {
      public static readonly string UserId = "user_id";
      public static readonly string StoryId = "story_id";
      public static readonly string Readed = "readed";
      public static readonly string StillUnlocked = "still_unlocked";
      public static readonly string Favorite = "favorite";
      public static readonly string UpdatedAt = "updated_at";
      public static readonly string CreatedAt = "created_at";
    }
    public UserReleasedStoryBase () {
    }
    /// <summary>
    /// The three Boolean flags and two timestamps come through the same Value&lt;T&gt; lookup as
    /// the id fields. The ValueKey constants, not the property names, decide which entries are
    /// read.
    /// </summary>
    public void Initialize(IDictionary dictionary) {
      UserId = dictionary.Value<string>(ValueKey.UserId);
      StoryId = dictionary.Value<int>(ValueKey.StoryId);
      Readed = dictionary.Value<Boolean>(ValueKey.Readed);
      StillUnlocked = dictionary.Value<Boolean>(ValueKey.StillUnlocked);
      Favorite = dictionary.Value<Boolean>(ValueKey.Favorite);
      UpdatedAt = dictionary.Value<DateTime>(ValueKey.UpdatedAt);
      CreatedAt = dictionary.Value<DateTime>(ValueKey.CreatedAt);
      AfterInitialize(dictionary);
    }
    /// <summary>
    /// Overrides of this hook see every property already filled in.
    /// </summary>
    virtual protected void AfterInitialize(IDictionary dictionary) {
      return;
    }
    public string UserId{ get; set; }
    public int StoryId{ get; set; }
    public Boolean Readed{ get; set; }
    public Boolean StillUnlocked{ get; set; }
    public Boolean Favorite{ get; set; }
    public DateTime UpdatedAt{ get; set; }
    public DateTime CreatedAt{ get; set; }
  }
}
