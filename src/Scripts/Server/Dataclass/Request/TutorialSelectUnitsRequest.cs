/*
 * Fetches the tutorial unit selection from /tutorial/units, with no parameters and no method type
 * override, and parses the reply with TutorialSelectUnitsResponse.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルユニット選択
/// </summary>
public class TutorialSelectUnitsRequest : ServerRequest
{
    private class ValueKey {
    }

    public TutorialSelectUnitsRequest(){
    }

    /// <summary>
    /// ユニット選択のリクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/tutorial/units"; }
    }

    /// <summary>
    /// ユニット選択のリクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Null stands for no query parameters.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new TutorialSelectUnitsResponse ();
    }
}
