/*
 * Builds the POST request that reports a battle's outcome. The drefes id is placed in the path and
 * in the parameters, together with the win flag and the rival user id. The reply is read as a
 * BattleResultResponse, which the result screen uses for the updated drefes and any present.
 */
using System.Collections.Generic;

/// <summary>
/// 真理の扉：戦闘結果リクエスト：drefeses/{drefes_id}/battle_result
/// </summary>
public class BattleResultRequest : ServerRequest
{
    private int drefesId;
    private bool win;
    private string rivalUserId;

    // バリューキー
    private class ValueKey
    {
        public static readonly string DrefesId = "drefes_id";
        public static readonly string Win = "win";
        public static readonly string RivalUserId = "rival_user_id";
    }

    // パス
    override public string RequestPath
    {
        get { return string.Format("/drefeses/{0}/battle_result", drefesId); }
    }

    // メソッド
    override public MethodType MethodType
    {
        get { return MethodType.POST; }
    }

    // コンストラクタ
    public BattleResultRequest(int drefesId, string rivalUserId, bool win) : base()
    {
        // The constructor takes its arguments in the order id, rival, win, which is the order the
        // result controller passes them.
        this.drefesId = drefesId;
        this.rivalUserId = rivalUserId;
        this.win = win;
    }

    /// <summary>
    /// クエリを作る
    /// </summary>
    /// <returns></returns>
    override public Dictionary<string, object> CreateQueryDictionary()
    {
        var dic = new Dictionary<string, object> ();
        dic.Add (ValueKey.DrefesId, drefesId);
        // The flag is sent as the lowercase text true or false rather than as a bool value.
        dic.Add (ValueKey.Win, win ? "true" : "false");
        dic.Add (ValueKey.RivalUserId, rivalUserId);

        return dic;
    }

    /// <summary>
    /// レスポンスを作る
    /// </summary>
    /// <returns></returns>
    override public ServerResponse CreateResponse()
    {
        return new BattleResultResponse();
    }
}
