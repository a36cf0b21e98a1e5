using UnityEngine;
using GameKit;

/// <summary>
/// Customized Post ViewModel
/// </summary>
/// \ingroup Custom_ViewModel
public class PostViewModel : PostViewModelBase
{
	/// <summary>
	/// Label for post time.
	/// </summary>
	[SerializeField]
	private UILabel postTime;

	protected override void AfterBindEntityToView ()
	{
		// Elapsed time is measured against TimeService's current time at bind time, so the text
		// stays fixed until the next bind.
		UIUtil.TrySetText(postTime, TextUtil.TimeSpanFormatElapsedTime(entity.CreatedAt, Service<TimeService>.SharedInstance.CurrentTime));
	}
}
