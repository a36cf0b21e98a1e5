/// <summary>
/// Adds nothing to its base class; all binding comes from CollaboEventMissionViewModelBase.
/// </summary>
public class CollaboEventMissionViewModel : CollaboEventMissionViewModelBase
{
}
