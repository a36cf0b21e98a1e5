/// <summary>
/// HTTP method of a request
/// </summary>
public enum MethodType
{
	GET,
	POST,
}
