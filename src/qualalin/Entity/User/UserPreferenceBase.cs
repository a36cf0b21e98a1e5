/*
 * Reads the user id and two boolean preference flags from a dictionary, then calls
 * AfterInitialize. With no DateTime fields, this file imports no System namespace.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// UserPreferenceBaseのBase Class
/// テンプレートに基づいて生成されているため変更しないでください。
/// </summary>
public class UserPreferenceBase : IEntity
{
	/// <summary>
	/// The key table is protected so that derived classes can read these entries inside
	/// AfterInitialize.
	/// </summary>
	protected class ValueKey
	{
		public static readonly string UserId = "user_id";
		public static readonly string ExtraGameFirstPlay = "extra_game_first_play";
		public static readonly string ExtraGameFirstBonus = "extra_game_first_bonus";
	}

	#region Properties

	public string UserId { get; set; }
	public bool ExtraGameFirstPlay { get; set; }
	public bool ExtraGameFirstBonus { get; set; }
	#endregion

	#region IEntity Interface

	public void Initialize(IDictionary dictionary)
	{
		UserId = dictionary.Value<string>(ValueKey.UserId);
		ExtraGameFirstPlay = dictionary.Value<bool>(ValueKey.ExtraGameFirstPlay);
		ExtraGameFirstBonus = dictionary.Value<bool>(ValueKey.ExtraGameFirstBonus);
		// The hook runs after both flags are set.
		AfterInitialize(dictionary);
	}
	protected virtual void AfterInitialize(IDictionary dictionary){}
	#endregion
}
