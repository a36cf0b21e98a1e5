/// <summary>
/// Checks a response; when it returns false, the completion of the request is not called
/// </summary>
public interface IResponseValidator
{
	bool Validate(ServerResponse response);
}
