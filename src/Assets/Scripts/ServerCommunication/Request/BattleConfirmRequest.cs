/*
 * Builds the server request that confirms a battle against a rival for one drefes id. The id goes
 * both into the request path and, with the rival user id, into the query under the keys id and
 * rival_user_id. The reply is parsed into a BattleConfirmResponse.
 */
using System.Collections.Generic;

/// <summary>
/// 真理の扉：戦闘確認リクエスト：drefeses/{drefes_id}/battle_confirm
/// </summary>
public class BattleConfirmRequest : ServerRequest
{
    private int drefesId = 0;
    private string rivalUserId = null;

    // パス
    override public string RequestPath
    {
        get { return string.Format("drefeses/{0}/battle_confirm", drefesId); }
    }

    // コンストラクタ
    public BattleConfirmRequest(int drefesId, string rivalUserId) : base()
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
        // Both values are added as strings; rivalUserId must be non-null because ToString is
        // called on it.
        dic.Add (ValueKey.DrefesId, drefesId.ToString ());
        dic.Add (ValueKey.RivalUserId, rivalUserId.ToString ());

        return dic;
    }

    /// <summary>
    /// レスポンスを作る
    /// </summary>
    /// <returns></returns>
    override public ServerResponse CreateResponse()
    {
        return new BattleConfirmResponse();
    }

    /// <summary>
    /// バリューキー
    /// </summary>
    private class ValueKey
    {
        public static readonly string DrefesId = "id";
        public static readonly string RivalUserId = "rival_user_id";
    }

}
