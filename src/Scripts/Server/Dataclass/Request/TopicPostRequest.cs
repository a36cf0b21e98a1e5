/*
 * Posts a text to a topic at /posts. The constructor captures the topic id and the text,
 * CreateQueryDictionary sends the id as a string and the text as given, and TopicPostResponse
 * receives the reply.
 */
using System.Collections.Generic;

/// <summary>
/// トピック投稿のリクエスト処理
/// </summary>
public class TopicPostRequest : ServerRequest
{

    private class ValueKey {
        public static readonly string TopicIdKey = "topic_id";
        public static readonly string TextKey = "post_text";
    }

    private int topicId;
    private string text;

    /// <summary>
    /// constructor
    /// </summary>
    public TopicPostRequest(int topicId, string text) : 
        base ()
    {
        this.topicId = topicId;
        this.text = text;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/posts"; }
    }

    /// <summary>
    /// リクエストメソッド
    /// </summary>
    public override MethodType MethodType{
        // Overrides the base method type so this request is sent as POST.
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){

        // Example: topic 12 with text "hi" gives topic_id "12" and post_text "hi". The text is not
        // checked here, so an empty or null text is passed on unchanged.
        Dictionary <string, object> dic = new Dictionary<string, object> {
            {ValueKey.TopicIdKey, this.topicId.ToString()},
            {ValueKey.TextKey   , this.text},
        };
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TopicPostResponse ();
    }
}
