/// <summary>
/// Adds nothing to its base class; all binding comes from CollaboEventUserViewModelBase.
/// </summary>
public class CollaboEventUserViewModel : CollaboEventUserViewModelBase
{
}
