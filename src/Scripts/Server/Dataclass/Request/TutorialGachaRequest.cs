/*
 * Posts a unit id to /tutorial/gacha and reads the draw result into a GachaResultResponse, the
 * same reply type the choice request uses. The only constructor requires the id.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルガチャ
/// </summary>
public class TutorialGachaRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string UnitId = "unit_id";
    }

    private int unitId;

    public TutorialGachaRequest(int unitId){
        this.unitId = unitId;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/tutorial/gacha"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Example: unit 42 gives unit_id "42". The id is always sent, since the field is not
        // nullable.
        return new Dictionary<string, object> {
            {ValueKey.UnitId,   this.unitId.ToString()},
        };
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new GachaResultResponse ();
    }
}
