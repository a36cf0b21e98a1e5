/// <summary>
/// Post entity that adds nothing to PostBase; all members are inherited.
/// </summary>
public class Post : PostBase
{
}
