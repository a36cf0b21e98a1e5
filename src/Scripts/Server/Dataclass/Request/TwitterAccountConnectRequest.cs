/*
 * Links a Twitter account by posting its id and screen name to /twitter_accounts/connect, and
 * TwitterAccountConnectResponse takes the reply. Both values come from the constructor and are
 * sent under twitter_id and twitter_screen_name.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// Twitter連携情報
/// </summary>
public class TwitterAccountConnectRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string TwitterId = "twitter_id";
        public static readonly string TwitterScreenName = "twitter_screen_name";
    }

    private string twitterId;
    private string twitterScreenName;
    /// <summary>
    /// twitterアカウント連携リクエスト
    /// </summary>
    public TwitterAccountConnectRequest(string twitterId, string twitterScreenName)
    {
        this.twitterId = twitterId;
        this.twitterScreenName = twitterScreenName;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/twitter_accounts/connect"; }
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
        // Both fields must be non-null, because ToString is called on them and a null field throws
        // a NullReferenceException here. Example: id "100" and screen name "abc" give twitter_id
        // "100" and twitter_screen_name "abc".
        var dic = new Dictionary<string, object> {
            { ValueKey.TwitterId, twitterId.ToString () },
            { ValueKey.TwitterScreenName, twitterScreenName.ToString() },
        };
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TwitterAccountConnectResponse ();
    }
}
