using System.Collections.Generic;

/// <summary>
/// ストーリー設定更新リクエスト
/// </summary>
public class UserStorySettingUpdateRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string UserName = "user_name";
    }

    /// <summary>
    /// Sent unchanged under the key in ValueKey.UserName, with no check here.
    /// </summary>
    private string userName;

    /// <summary>
    /// ストーリー設定更新
    /// </summary>
    public UserStorySettingUpdateRequest(string userName){
        this.userName = userName;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/settings/story"; }
    }

    /// <summary>
    /// リクエストメソッドタイプ
    /// </summary>
    /// <value>The type of the method.</value>
    public override MethodType MethodType {
        // POST, because the setting is stored on the server.
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // A null value is put into the dictionary as a null value.
        return new Dictionary<string, object>() {
            {ValueKey.UserName, this.userName}
        };
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new EmptyResponse();
    }
}
