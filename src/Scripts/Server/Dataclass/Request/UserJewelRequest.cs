using System.Collections.Generic;

/// <summary>
/// 有償無償のユーザの所持ジュエル数
/// </summary>
public class UserJewelRequest : ServerRequest
{

    /// <summary>
    /// constructor
    /// </summary>
    public UserJewelRequest () :
        base ()
    {
    }

    /// <summary>
    /// 所持ジュエル数を取得するリクエストパス
    /// </summary>
    public override string RequestPath {
        // MethodType is not overridden, so the base default applies.
        get { return "/users/jewel"; }
    }

    /// <summary>
    /// 所持ジュエル数を取得するリクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary ()
    {
        // Null query means no parameters are sent.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse ()
    {
        return new UserJewelResponse ();
    }
}
