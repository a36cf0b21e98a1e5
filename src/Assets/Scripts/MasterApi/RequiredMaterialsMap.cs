/// <summary>
/// An int-to-int map entity that adds nothing to IntIntMapEntity.
/// </summary>
public class RequiredMaterialsMap : IntIntMapEntity
{
}
