/// <summary>
/// Adds no members; all binding comes from UserCurrentManagementViewModelBase.
/// </summary>
public class UserCurrentManagementViewModel : UserCurrentManagementViewModelBase
{

}
