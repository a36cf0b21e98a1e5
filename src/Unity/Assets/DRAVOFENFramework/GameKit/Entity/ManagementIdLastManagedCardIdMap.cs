/// <summary>
/// Int-to-int map entity with no members beyond IntIntMapEntity.
/// </summary>
public class ManagementIdLastManagedCardIdMap : IntIntMapEntity
{
}
