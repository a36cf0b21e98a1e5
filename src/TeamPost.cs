using GameKit;

/// <summary>
/// チームの書き込みエンティティ
/// </summary>
public class TeamPost : TeamPostBase {}
