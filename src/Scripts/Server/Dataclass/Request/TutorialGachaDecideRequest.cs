/*
 * Confirms the tutorial gacha by posting to tutorial/gacha_decide with no parameters, and hands
 * the reply to an EmptyResponse.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルガチャ
/// </summary>
public class TutorialGachaDecideRequest : ServerRequest
{
    public TutorialGachaDecideRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "tutorial/gacha_decide"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Returns null because this POST carries no parameters.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse ();
    }
}
