using GameKit;

/// <summary>
/// チームメンバー
/// </summary>
public class TeamMember : TeamMemberBase {}
