/*
 * Posts an item consumption, an item id and a count, to user/items/consume and reads the reply
 * into UserItemConsumeResponse.
 */
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// アイテム消費
/// </summary>
public class UserItemConsumeRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string ItemId = "item_id";
        public static readonly string Count = "count";
    }

    private int itemId;
    private int Count;

    /// <summary>
    /// The count defaults to 1 when omitted. It is not checked here, so zero or negative values are
    /// sent as given.
    /// </summary>
    public UserItemConsumeRequest(int itemId,int count=1)
    {
        this.itemId = itemId;
        this.Count = count;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "user/items/consume"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        // Example: item 5 with the default count gives item_id "5" and count "1".
        var dic = new Dictionary<string, object> {
            { ValueKey.ItemId, this.itemId.ToString () },
            { ValueKey.Count, this.Count.ToString() },
        };
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new UserItemConsumeResponse();
    }
}
