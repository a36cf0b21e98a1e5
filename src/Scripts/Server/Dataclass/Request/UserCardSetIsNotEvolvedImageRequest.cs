/*
 * Posts whether a card should show its pre-evolution image to
 * /user/cards/set_is_not_evolved_image. The constructor takes the card id and the flag,
 * CreateQueryDictionary sends both as text, and UserCardSetIsNotEvolvedImageResponse receives the
 * reply.
 */
using System;
using System.Collections.Generic;
using GameKit;

/// <summary>
/// 進化前画像を表示するかどうかを設定
/// </summary>
public class UserCardSetIsNotEvolvedImageRequest : ServerRequest
{
    private class ValueKey {
        public static readonly string CardId = "card_id";
        public static readonly string IsNotEvolvedImage = "is_not_evolved_image";
    }

    private int cardId;
    private bool isNotEvolvedImage;

    public UserCardSetIsNotEvolvedImageRequest(int cardId,bool isNotEvolvedImage)
    {
        this.cardId = cardId;
        this.isNotEvolvedImage = isNotEvolvedImage;
    }

    /// <summary>
    /// リクエストパス
    /// </summary>
    public override string RequestPath{
        get{ return "/user/cards/set_is_not_evolved_image"; }
    }

    public override MethodType MethodType{
        get{ return global::MethodType.POST; }
    }

    /// <summary>
    /// リクエストクエリ
    /// </summary>
    public override Dictionary<string, object> CreateQueryDictionary(){
        var dic = new Dictionary<string, object> {
            { ValueKey.CardId, this.cardId.ToString () },
            { ValueKey.IsNotEvolvedImage , this.isNotEvolvedImage.ToString().ToLower() },
        };
        return dic;
    }

    /// <summary>
    /// 応答メッセージの作成
    /// </summary>
    public override ServerResponse CreateResponse(){
        return new UserCardSetIsNotEvolvedImageResponse();
    }
}
