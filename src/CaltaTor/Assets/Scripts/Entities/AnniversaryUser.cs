/// <summary>
/// Adds no members of its own; all state comes from AnniversaryUserBase.
/// </summary>
public class AnniversaryUser : AnniversaryUserBase
{
}
