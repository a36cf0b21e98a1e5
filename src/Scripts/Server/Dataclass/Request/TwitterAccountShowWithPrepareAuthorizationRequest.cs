/*
 * Fetches the Twitter link display from twitter_accounts/show_with_prepare_authorization, with no
 * parameters and no method type override, and parses the reply with
 * TwitterAccountShowWithPrepareAuthorizationResponse.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// twitterアカウント連携表示(認証画面遷移対応)
/// </summary>
public class TwitterAccountShowWithPrepareAuthorizationRequest : ServerRequest
{
    public TwitterAccountShowWithPrepareAuthorizationRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "twitter_accounts/show_with_prepare_authorization"; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Nothing to send, so null is returned.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TwitterAccountShowWithPrepareAuthorizationResponse ();
    }
}
