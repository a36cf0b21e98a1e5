/*
 * Registers the device's identifying token by sending it under "token" to
 * /users/update_device_token.mpac, with no method type override and an EmptyResponse for the
 * reply.
 */
using System.Collections.Generic;

/// <summary>
/// 端末識別トークン登録リクエスト
/// </summary>
public class UpdateDeviceTokenRequest : ServerRequest
{
    private string token;

    /// <summary>
    /// 端末識別トークン登録
    /// </summary>
    public UpdateDeviceTokenRequest(string token){
        this.token = token;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/users/update_device_token.mpac"; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // The key is written inline instead of through a ValueKey class. The token is passed as
        // given, including null or empty.
        return new Dictionary<string, object>()
        {
            {"token",this.token}
        };
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse();
    }
}
