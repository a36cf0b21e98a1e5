/// <summary>
/// ロードのノードの状態 (サーバーの node_state_map の値)
/// </summary>
public enum RoadNodeState
{
    /// <summary>まだ見えない</summary>
    Hidden = 0,
    /// <summary>見えるが解放できない</summary>
    Locked = 1,
    /// <summary>解放できる</summary>
    Unlocked = 2,
    /// <summary>解放済み</summary>
    Released = 3,
}
