/*
 * Builds the POST request that runs a battle against a rival. The drefes id goes into the path
 * and, with the rival user id, into the parameters under drefes_id and rival_user_id; the reply is
 * parsed as a BattleExecuteResponse.
 */
using System.Collections.Generic;

/// <summary>
/// 真理の扉：戦闘実行リクエスト：drefeses/{drefes_id}/battle_execute
/// </summary>
public class BattleExecuteRequest : ServerRequest
{
    private int drefesId;
    private string rivalUserId;

    // バリューキー
    private class ValueKey
    {
        public static readonly string RivalUserId = "rival_user_id";
        public static readonly string DrefesId = "drefes_id";
    }

    // パス
    override public string RequestPath
    {
        get { return string.Format("/drefeses/{0}/battle_execute", drefesId); }
    }

    // メソッド
    override public MethodType MethodType
    {
        get { return MethodType.POST; }
    }

    // コンストラクタ
    public BattleExecuteRequest(int drefesId, string rivalUserId) : base()
    {
        this.drefesId = drefesId;
        this.rivalUserId = rivalUserId;
    }

    /// <summary>
    /// クエリを作る
    /// </summary>
    /// <returns></returns>
    override public Dictionary<string, object> CreateQueryDictionary()
    {
        var dic = new Dictionary<string, object> ();
        // Here drefesId is added as an int, unlike the confirm request, which adds it as a string;
        // how the value is serialized is left to the request sender.
        dic.Add (ValueKey.DrefesId, drefesId);
        dic.Add (ValueKey.RivalUserId, rivalUserId);

        return dic;
    }

    /// <summary>
    /// レスポンスを作る
    /// </summary>
    /// <returns></returns>
    override public ServerResponse CreateResponse()
    {
        return new BattleExecuteResponse();
    }
}
