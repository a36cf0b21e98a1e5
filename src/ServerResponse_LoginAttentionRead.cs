/// <summary>
/// お知らせ閲覧を行うAPIのレスポンス用API
/// </summary>
public class LoginAttentionReadResponse : ServerResponse
{
    /// <summary>
    /// Filled from the "login_attention_one_day" entry, the only value this response reads; the
    /// private setter leaves AfterInitialize as the only place it is assigned.
    /// </summary>
    public LoginAttentionOneDay LoginAttentionOneDay { get; private set; }

    class ValueKey
    {
        public static readonly string LoginAttentionOneDay = "login_attention_one_day";
    }
    
    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        LoginAttentionOneDay = dictionary.ConvertToEntity<LoginAttentionOneDay>(ValueKey.LoginAttentionOneDay);
    }
}
