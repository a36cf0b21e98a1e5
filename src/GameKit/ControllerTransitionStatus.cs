/*
 * Carries the outcome of a controller transition as an integer code plus an optional message. The
 * shared Completed and Failed instances hold the OK and Error codes, and ErrorCode values such as
 * Redirected convert to plain integer codes.
 */
namespace GameKit
{
	/// <summary>
	/// Controller遷移の結果 Code は AppStatus.Code の値(0 が成功)
	/// </summary>
	public class ControllerTransitionStatus : IControllerTransitionStatus
	{
		public enum ErrorCode
		{
			// 遷移先が自ら別のControllerへ移った(エラー表示は不要)
			Redirected = 2000,
		}

		public static readonly ControllerTransitionStatus Completed = new ControllerTransitionStatus((int)AppStatus.Code.OK);
		public static readonly ControllerTransitionStatus Failed = new ControllerTransitionStatus((int)AppStatus.Code.Error);

		public int Code { get; private set; }

		public string Message { get; private set; }

		public ControllerTransitionStatus(int code, string message = null)
		{
			Code = code;
			Message = message;
		}

		public ControllerTransitionStatus(ErrorCode code) : this((int)code)
		{
		}
	}
}
