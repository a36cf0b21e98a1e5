/*
 * Posts the tutorial gacha choice to tutorial/gacha_choice, optionally with a unit id, and reads
 * the result into a GachaResultResponse. The parameterless constructor leaves the id null, so the
 * query dictionary comes back empty.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルガチャ
/// </summary>
public class TutorialGachaChoiceRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string UnitId = "unit_id";
    }

    /// <summary>
    /// Nullable so that "no unit given" can be told apart from unit 0.
    /// </summary>
    private int? unitId;

    public TutorialGachaChoiceRequest(){
    }

    public TutorialGachaChoiceRequest(int unitId){
        this.unitId = unitId;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "tutorial/gacha_choice"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        var dic = new Dictionary<string, object>();
        if(unitId != null)
        {
            // The id is stored as the boxed int rather than converted to text. Example: unit 7
            // gives unit_id 7, while the parameterless constructor gives an empty dictionary.
            dic.Add (ValueKey.UnitId, this.unitId);
        }
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new GachaResultResponse ();
    }
}
