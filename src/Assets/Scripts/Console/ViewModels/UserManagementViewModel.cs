/// <summary>
/// Adds no members; all binding comes from UserManagementViewModelBase.
/// </summary>
public class UserManagementViewModel : UserManagementViewModelBase
{

}
