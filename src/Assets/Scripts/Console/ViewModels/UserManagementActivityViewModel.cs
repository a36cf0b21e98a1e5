/// <summary>
/// Adds no members; all binding comes from UserManagementActivityViewModelBase.
/// </summary>
public class UserManagementActivityViewModel : UserManagementActivityViewModelBase
{
}
