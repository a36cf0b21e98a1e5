/*
 * Requests the thread after the given topic at /topics/{id}/next_thread, with the base class's
 * method and no query parameters. The reply is read as a TopicDetailResponse, the same type
 * TopicDetailRequest uses, so it has the shape of a plain topic detail.
 */
using System.Collections.Generic;

/// <summary>
/// 次のスレッドのトピック詳細のリクエスト処理
/// </summary>
public class TopicNextThreadRequest : ServerRequest
{

    private int topicId;

    /// <summary>
    /// constructor
    /// </summary>
    public TopicNextThreadRequest(int topicId) : 
        base ()
    {
        this.topicId = topicId;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return string.Format("/topics/{0}/next_thread", this.topicId.ToString()); }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TopicDetailResponse ();
    }
}
