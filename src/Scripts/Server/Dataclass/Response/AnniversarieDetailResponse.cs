/*
 * Parses an anniversary detail reply into two entities: the anniversary read from "anniversary"
 * and the user's anniversary data read from "anniversary_user", each converted by its own call.
 */
using System.Collections;
using GameKit;

/// <summary>
/// 記念日取得レスポンスクラス
/// </summary>
public class AnniversarieDetailResponse : ServerResponse
{
    private class ValueKey {
        public static readonly string Anniversary="anniversary";
        public static readonly string AnniversaryUser="anniversary_user";
    }

    /// <summary>記念日情報</summary>
    public Anniversary Anniversary{ get; private set;}
    /// <summary>記念日ユーザー情報</summary>
    public AnniversaryUser AnniversaryUser{ get; private set;}
    public AnniversarieDetailResponse():
        base()
    {
    }
    protected override void AfterInitialize(IDictionary dictionary)
    {
        Anniversary = (Anniversary)dictionary.ConvertToEntity<Anniversary>(ValueKey.Anniversary);
        AnniversaryUser = (AnniversaryUser)dictionary.ConvertToEntity<AnniversaryUser>(ValueKey.AnniversaryUser);
    }
}
