/// <summary>
/// Management entity that adds nothing to ManagementBase; all members are inherited.
/// </summary>
public class Management : ManagementBase
{
}
