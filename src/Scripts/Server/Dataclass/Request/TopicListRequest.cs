/*
 * Builds the topic list request for /topics. The constructor fixes the topic type, and the
 * optional Page can be set afterwards. CreateQueryDictionary turns both into string parameters,
 * and TopicListResponse receives the reply.
 */
using System.Collections.Generic;

/// <summary>
/// トピック情報のリクエスト処理
/// </summary>
public class TopicListRequest : ServerRequest
{

    private class ValueKey {
        public static readonly string TopicTypeId = "topic_type_id";
        public static readonly string Page = "page";
    }
    /// <summary>
    /// Leave this null to send no page parameter; set it before CreateQueryDictionary is called.
    /// </summary>
    public int? Page;

    private int topicTypeId;

    /// <summary>
    /// constructor
    /// </summary>
    public TopicListRequest(Topic.TopicType topicType) : 
        base ()
    {
        // Stores the enum's numeric value so it can be sent as text.
        this.topicTypeId = (int)topicType;
    }

    /// <summary>
    /// トピック情報を取得するリクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/topics"; }
    }

    /// <summary>
    /// トピック情報を取得するリクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        Dictionary <string, object> dic = new Dictionary<string, object> {
            {ValueKey.TopicTypeId, this.topicTypeId.ToString()}
        };
        // Example: a topic type whose value is 3, with Page 2, gives topic_type_id "3" and page
        // "2"; with Page null only topic_type_id is sent.
        if (this.Page.HasValue) {
            dic.Add (ValueKey.Page, this.Page.Value.ToString ());
        }
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TopicListResponse ();
    }
}
