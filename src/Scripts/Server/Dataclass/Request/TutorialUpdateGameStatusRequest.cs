/*
 * Records that the tutorial reached a checkpoint by posting the checkpoint's numeric value to
 * /tutorial/update_game_status; the reply goes to an EmptyResponse.
 */
using System.Collections.Generic;

/// <summary>
/// チュートリアルチェックポイントに到達の登録
/// </summary>
public class TutorialUpdateGameStatusRequest : ServerRequest
{

    private class ValueKey {
        public static readonly string GameStatusId= "game_status_id";
    }

    private int gameStatusId;

    public TutorialUpdateGameStatusRequest(TutorialConductor.CheckPointType checkPointType){
        // The checkpoint enum is cast to its int value, so the number sent follows the enum's
        // numbering; renumbering its members changes what the server receives.
        this.gameStatusId = (int)checkPointType;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/tutorial/update_game_status"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){

        // Example: a checkpoint whose value is 5 gives game_status_id "5".
        return new Dictionary<string, object> {
            {ValueKey.GameStatusId, this.gameStatusId.ToString()}
        };
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse ();
    }
}
