using GameKit;
namespace GameKit {
  public class GreetingCharacterEvent : GameKit.QuestEvent {
    public GreetingCharacterEvent () {
    }
  }
}
