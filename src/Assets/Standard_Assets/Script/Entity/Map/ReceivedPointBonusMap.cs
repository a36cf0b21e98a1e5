/// <summary>
/// Declares no members of its own; all behavior comes from IntBoolMapEntity.
/// </summary>
public class ReceivedPointBonusMap : IntBoolMapEntity
{
}
