/*
 * Read-only result of a controller transition: a code and a message.
 */
namespace GameKit
{
	public interface IControllerTransitionStatus
	{
		int Code { get; }

		string Message { get; }
	}
}
