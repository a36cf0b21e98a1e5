/// <summary>
/// Adds nothing to FilteringTextTagBase; every member is inherited.
/// </summary>
public class FilteringTextTag : FilteringTextTagBase
{
}
