using System.Collections.Generic;

/// <summary>
/// トピック投稿削除のリクエスト処理
/// </summary>
public class DeletePostRequest : ServerRequest
{

    private int postId;

    /// <summary>
    /// constructor
    /// </summary>
    public DeletePostRequest(int postId) : 
        base ()
    {
        this.postId = postId;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return string.Format("/posts/{0}/delete", this.postId.ToString()); }
    }

    /// <summary>
    /// リクエストメソッド
    /// </summary>
    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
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
        return new EmptyResponse ();
    }
}
