/// <summary>
/// Adds no members; all binding comes from UserBgmViewModelBase.
/// </summary>
public class UserBgmViewModel : UserBgmViewModelBase
{

}
