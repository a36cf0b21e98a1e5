/*
 * Posts to /twitter_accounts/disconnect_with_prepare_authorization with no parameters to unlink
 * Twitter and prepare the authorization screen. Unlike the plain disconnect request, which uses an
 * EmptyResponse, this one parses its reply with
 * TwitterAccountDisconnectWithPrepareAuthorizationResponse.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// twitterアカウント連携解除(認証画面準備あり)
/// </summary>
public class TwitterAccountDisconnectWithPrepareAuthorizationRequest : ServerRequest
{
    public TwitterAccountDisconnectWithPrepareAuthorizationRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/twitter_accounts/disconnect_with_prepare_authorization"; }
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
        // No parameters, so null is returned.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TwitterAccountDisconnectWithPrepareAuthorizationResponse ();
    }
}
