using System.Collections.Generic;

/// <summary>
/// キャンペーン取得リクエスト
/// </summary>
public class UserOpenCampaignListRequest : ServerRequest
{

    /// <summary>
    /// キャンペーン取得
    /// </summary>
    public UserOpenCampaignListRequest ()
    {
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath {
        // POST even though there are no parameters.
        get{ return "/users/open_campaign_list"; }
    }
    /// <summary>
    /// リクエストメソッドタイプ
    /// </summary>
    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){

        // Null query means no parameters are sent.
        return null;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        // Unlike most parameterless requests here, this one has a typed response.
        return new UserOpenCampaignListResponse();
    }
}
