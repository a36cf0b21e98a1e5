/*
 * Reads the login bonus detail response into a LoginBonus and a UserLoginBonus, each converted
 * from its own key; the claim response reads the same two keys.
 */
using System.Collections.Generic;

/// <summary>
/// ログインボーナスAPIのレスポンス用API
/// </summary>
public class LoginBonusDetailResponse : ServerResponse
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
