/*
 * Asks /tutorial/current for the latest tutorial screen, with no parameters and no method type
 * override, and hands the reply to an EmptyResponse.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルで最新の画面を返します
/// </summary>
public class TutorialCurrentRequest : ServerRequest
{
    private class ValueKey {
    }

    public TutorialCurrentRequest(){
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/tutorial/current"; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // There are no parameters, so null is returned instead of a dictionary.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse ();
    }
}
