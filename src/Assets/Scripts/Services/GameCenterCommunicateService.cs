/// <summary>
/// An empty GameKit service type that adds no members of its own.
/// </summary>
public class GameCenterCommunicateService : GameKit.Service<GameCenterCommunicateService>
{
}
