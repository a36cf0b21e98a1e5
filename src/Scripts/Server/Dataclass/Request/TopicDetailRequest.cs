/*
 * Fetches one topic's detail (its post list) at /topics/{id}. The optional Page field, when set,
 * becomes a page query value, and TopicDetailResponse reads the reply.
 */
using System.Collections.Generic;

/// <summary>
/// トピック詳細(投稿一覧)のリクエスト処理
/// </summary>
public class TopicDetailRequest : ServerRequest
{

    private class ValueKey {
        public static readonly string Page = "page";
    }
    /// <summary>
    /// Set it after construction and before the query is built; null leaves the page key out
    /// entirely.
    /// </summary>
    public int? Page;

    private int topicId;

    /// <summary>
    /// constructor
    /// </summary>
    public TopicDetailRequest(int topicId) : 
        base ()
    {
        this.topicId = topicId;
    }

    /// <summary>
    /// トピック詳細を取得するリクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return string.Format("/topics/{0}", this.topicId.ToString()); }
    }

    /// <summary>
    /// トピック詳細を取得するリクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Unlike the other requests here, this always returns a dictionary, empty when Page is
        // null; Page = 2 gives { "page": "2" }.
        Dictionary <string, object> dic = new Dictionary<string, object>();
        if (this.Page.HasValue) {
            dic.Add (ValueKey.Page, this.Page.Value.ToString ());
        }
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TopicDetailResponse ();
    }
}
