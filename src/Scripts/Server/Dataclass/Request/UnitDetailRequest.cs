using System.Collections.Generic;
using GameKit;

/// <summary>
/// ユニット詳細
/// </summary>
public class UnitDetailRequest :ServerRequest
{
    private class ValueKey {
    }

    private int unitId;

    /// <summary>
    /// ユニット詳細
    /// </summary>
    public UnitDetailRequest(int unitId)
    {
        this.unitId = unitId;
    }

    /// <summary>
    ///リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return string.Format("/units/{0}", this.unitId.ToString()); }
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
        return new UnitDetailResponse();
    }
}
