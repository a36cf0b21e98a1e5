/*
 * Reads the login bonus claim response with the same two keys and types as the detail response,
 * giving a LoginBonus and a UserLoginBonus.
 */
using System.Collections.Generic;

/// <summary>
/// ログインボーナス受け取りAPIのレスポンス用API
/// </summary>
public class LoginBonusReadResponse : ServerResponse
{
	public LoginBonus LoginBonus { get; private set; }
	public UserLoginBonus UserLoginBonus { get; private set; }

	class ValueKey
	{
		public static readonly string LoginBonus = "login_bonus";
		public static readonly string UserLoginBonus = "user_login_bonus";
	}

	protected override void AfterInitialize(System.Collections.IDictionary dictionary)
	{
		LoginBonus = dictionary.ConvertToEntity<LoginBonus>(ValueKey.LoginBonus);
		UserLoginBonus = dictionary.ConvertToEntity<UserLoginBonus>(ValueKey.UserLoginBonus);
	}
}
