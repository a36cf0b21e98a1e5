/// <summary>
/// 陣営に属するシューティングゲームの物体 (自機・敵機・弾)
/// </summary>
public interface IShootingGameTeam
{
    ShootingGameTeamType TeamType { get; }
}
