/// <summary>
/// Tells whether a string is null, empty or only whitespace.
/// </summary>
public class StringUtil
{
    public static bool IsNullOrWhiteSpace(string value)
    {
        return string.IsNullOrEmpty(value) || value.Trim().Length == 0;
    }
}
