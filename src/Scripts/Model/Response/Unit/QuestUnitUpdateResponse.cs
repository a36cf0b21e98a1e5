
/// <summary>
/// Adds nothing to BaseUnitUpdateResponse and parses exactly as its base does.
/// </summary>
public class QuestUnitUpdateResponse : BaseUnitUpdateResponse
{
}
