/*
 * Removes the Twitter link by posting to /twitter_accounts/disconnect with no parameters; the
 * reply goes to an EmptyResponse.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Twitter連携情報
/// </summary>
public class TwitterAccountDisconnectRequest : ServerRequest
{
    public TwitterAccountDisconnectRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/twitter_accounts/disconnect"; }
    }

    public override MethodType MethodType
    {
        get
        {
            return global::MethodType.POST;
        }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // This POST has no parameters, which is signalled by returning null.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse ();
    }
}
