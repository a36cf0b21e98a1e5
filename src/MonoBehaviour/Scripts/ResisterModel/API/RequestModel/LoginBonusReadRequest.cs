/*
 * Marks one day of a login bonus as read, with the bonus id in the path and the day sent as a
 * string, and pairs the call with a LoginBonusReadResponse.
 */
using System.Collections.Generic;

public class LoginBonusReadRequest : ServerRequest
{
	private int id;
	private int day;
	public LoginBonusReadRequest (int id, int day)
	{
		this.id = id;
		this.day = day;
	}

	/// <summary>
	/// For example, id 3 gives "/login_bonuses/3/read". The day is not part of the path.
	/// </summary>
	public override string RequestPath => string.Format ("/login_bonuses/{0}/read", (object)this.id.ToString ());

	public override Dictionary<string, object> CreateQueryDictionary () => new Dictionary<string, object> {
		{
			LoginBonusReadRequest.ValueKey.Day,
			this.day.ToString ()
		}
	};

	public override ServerResponse CreateResponse () => new LoginBonusReadResponse ();

	private class ValueKey
	{
		public static readonly string Day = "day";
	}
}
