/*
 * Adds clock checks against the TimeService current time: Finished once EndedAt is reached, and
 * ElapsedHalf from the midpoint onward.
 */
using System;
using GameKit;

public class UserCurrentManagement : UserCurrentManagementBase
{
	public bool Finished => EndedAt <= GameKit.Service<TimeService>.SharedInstance.CurrentTime;

	public bool ElapsedHalf
	{
		get
		{
			// Example: BeganAt 10:00 and EndedAt 12:00 give a midpoint of 11:00.
			TimeSpan timeSpan = TimeSpan.FromSeconds((EndedAt - BeganAt).TotalSeconds / 2.0);
			return BeganAt + timeSpan <= GameKit.Service<TimeService>.SharedInstance.CurrentTime;
		}
	}
}
