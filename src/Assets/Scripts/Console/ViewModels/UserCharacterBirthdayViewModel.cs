/// <summary>
/// Adds no members; all binding comes from UserCharacterBirthdayViewModelBase.
/// </summary>
public class UserCharacterBirthdayViewModel : UserCharacterBirthdayViewModelBase
{

}
