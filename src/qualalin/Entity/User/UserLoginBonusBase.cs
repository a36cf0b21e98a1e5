/*
 * Reads a user's login-bonus progress from a dictionary: the user id, the bonus id, the received
 * count and a list of ints under day_list, then calls AfterInitialize. Unlike most sibling
 * entities it has no timestamps, so it needs no System import.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserLoginBonusBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserLoginBonusBase : IEntity
{
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string LoginBonusId = "login_bonus_id";
		public static readonly string ReceivedCount = "received_count";
		public static readonly string DayList = "day_list";
	}

	#region Properties

	public string UserId { get; set; }
	public int LoginBonusId { get; set; }
	public int ReceivedCount { get; set; }
	public List<int> DayList { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		LoginBonusId = dictionary.Value<int>(ValueKey.LoginBonusId);
		ReceivedCount = dictionary.Value<int>(ValueKey.ReceivedCount);
		// DayList comes through List<int> because its entry is a sequence rather than a single
		// value.
		DayList = dictionary.List<int>(ValueKey.DayList);
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
