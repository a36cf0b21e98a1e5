/*
 * Extends the notice detail response. The base fills its own properties first. Then the same group
 * and notice entries are converted again into their countdown entity types, using the base's
 * protected keys.
 */
using System.Collections.Generic;

/// <summary>
/// お知らせ情報の詳細CdCountdown一覧情報を取得するAPIのレスポンス用API
/// </summary>
public class LoginAttentionCdCountdownResponse : LoginAttentionDetailResponse
{
    public LoginAttentionGroupCdCountdown LoginAttentionGroupCdCountdown { get; private set; }
    public LoginAttentionCdCountdown LoginAttentionCdCountdown { get; private set; }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // Must run first so the inherited properties are filled as well; removing it would leave
        // them unset.
        base.AfterInitialize(dictionary);
        //ログインお知らせ群カルーセルデータ
        LoginAttentionGroupCdCountdown = dictionary.ConvertToEntity<LoginAttentionGroupCdCountdown>(ValueKey.LoginAttentionGroup);
        LoginAttentionCdCountdown = dictionary.ConvertToEntity<LoginAttentionCdCountdown>(ValueKey.LoginAttention);
    }
}
