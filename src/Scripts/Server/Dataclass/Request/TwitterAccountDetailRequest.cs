/*
 * Reads the linked Twitter account from /twitter_accounts, with no parameters and the base method
 * type, and parses the reply into TwitterAccountDetailResponse.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Twitter連携情報
/// </summary>
public class TwitterAccountDetailRequest : ServerRequest
{
    public TwitterAccountDetailRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/twitter_accounts"; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // No parameters, so null is returned rather than a dictionary.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TwitterAccountDetailResponse ();
    }
}
