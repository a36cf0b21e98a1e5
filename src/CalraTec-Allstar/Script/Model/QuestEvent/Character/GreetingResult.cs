/*
 * Completes a greeting result in the AfterInitialize hook. It reads the type id and turns each
 * paragraph dictionary into a StoryParagraph. It then converts the story action, next event,
 * character heart and character love entries into their entity types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;
namespace GameKit {
  public class GreetingResult : global::GreetingResultBase {
    protected class ValueKey {
      public static readonly string TypeId = "type_id";
      public static readonly string Paragraphs = "paragraphs";
      public static readonly string StoryAction = "story_action";
      public static readonly string NextEvent = "next_event";
      public static readonly string CharacterHeart = "character_heart";
      public static readonly string UserCharacterLove = "character_love";
    }
    public GreetingResult () {
    }
    public List<GameKit.Paragraph> Paragraphs{ get; private set; }
    public global::QuestStoryAction StoryAction{ get; private set; }
    public GameKit.GreetingCharacterEvent NextEvent{ get; set; }
    public int TypeId{ get; set; }
    public global::QuestEventResult.ResultType ResultType{ get; set; }
    public global::CharacterHeart CharacterHeart{ get; set; }
    public global::UserCharacterLove UserCharacterLove{ get; set; }
    /// <summary>
    /// The cast does not validate TypeId, so an id with no matching ResultType member still yields
    /// a value. ResultType above is a separate property that is not set here.
    /// </summary>
    public global::QuestEventResult.ResultType Type {
      get {
        return (global::QuestEventResult.ResultType) TypeId;
      }
    }
    protected override void AfterInitialize(IDictionary dictionary) {
      TypeId = dictionary.Value<int>(ValueKey.TypeId);
      IList paragraphsArray = dictionary.Value<IList>(ValueKey.Paragraphs);
      // When the lookup returns null, Paragraphs is not assigned, so on a fresh object it stays
      // null.
      if(paragraphsArray != null) {
        Paragraphs = new List<GameKit.Paragraph>();
        foreach( IDictionary paragraphDictionary in paragraphsArray) {
          // Each element must be an IDictionary, or the foreach cast throws. Every paragraph also
          // reads the shared user's StoryName, so that User must already be set.
          Paragraphs.Add(new StoryParagraph(paragraphDictionary, GameKit.Service<UserService>.SharedInstance.User.StoryName));
        }
      }
      StoryAction = dictionary.ConvertToEntity<global::QuestStoryAction>(ValueKey.StoryAction);
      NextEvent = dictionary.ConvertToEntity<GameKit.GreetingCharacterEvent>(ValueKey.NextEvent);
      CharacterHeart = dictionary.ConvertToEntity<global::CharacterHeart>(ValueKey.CharacterHeart);
      UserCharacterLove = dictionary.ConvertToEntity<global::UserCharacterLove>(ValueKey.UserCharacterLove);
      return;
    }
  }
}
