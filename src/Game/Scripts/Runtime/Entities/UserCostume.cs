using GameKit;

/// <summary>
/// Adds no members to UserCostumeBase.
/// </summary>
public class UserCostume : UserCostumeBase
{
}
