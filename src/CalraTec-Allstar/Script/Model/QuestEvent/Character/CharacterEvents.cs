/*
 * Declares the greeting event type that GreetingResult uses for its next event.
 */
using GameKit;
namespace GameKit {
  public class GreetingCharacterEvent : global::QuestEvent {
    public GreetingCharacterEvent () {
    }
  }
}
