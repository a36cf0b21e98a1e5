/// <summary>
/// レスポンスを常に正しいものとして扱う
/// </summary>
public class ResponseValidator : IResponseValidator
{
    /// <summary>
    /// Passing this instead of null skips AppResponseValidator's status handling.
    /// </summary>
    public bool Validate(ServerResponse response)
    {
        return true;
    }
}
