/// <summary>
/// シューティングゲームの陣営
/// </summary>
public enum ShootingGameTeamType
{
    Player,
    Enemy,
}
