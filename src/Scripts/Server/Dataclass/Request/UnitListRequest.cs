using System.Collections.Generic;
using GameKit;

/// <summary>
/// ユニット一覧
/// </summary>
public class UnitListRequest :ServerRequest
{
    /// <summary>
    /// Empty because this request sends no parameters.
    /// </summary>
    private class ValueKey {
    }

    /// <summary>
    /// ユニット一覧
    /// </summary>
    public UnitListRequest()
    {
    }

    /// <summary>
    ///リクエストパス
    /// </summary>
    public override string RequestPath{
        // MethodType is not overridden, so the base default applies.
        get{ return "/units"; }
    }

    /// <summary>
    ///リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        //パラメータ無しなのでnullを返す
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new UnitListResponse();
    }
}
