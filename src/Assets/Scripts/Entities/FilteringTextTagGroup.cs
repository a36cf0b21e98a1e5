/// <summary>
/// Adds nothing to FilteringTextTagGroupBase; every member is inherited.
/// </summary>
public class FilteringTextTagGroup : FilteringTextTagGroupBase
{
}
