/*
 * Extends the notice group detail response: the base fills the group, notice list and asset codes,
 * then the group and list entries are converted again into countdown types.
 */
using System.Collections.Generic;

/// <summary>
/// お知らせ情報の詳細一覧情報を取得するAPIのレスポンス用API
/// </summary>
public class LoginAttentionGroupCdCountdownResponse : LoginAttentionGroupDetailResponse
{
    public LoginAttentionGroupCdCountdown LoginAttentionGroupCdCountdown { get; private set; }
    public List<LoginAttentionCdCountdown> LoginAttentionCdCountdowns { get; private set; }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // Calling the base first keeps its properties filled; dropping it would leave them unset.
        base.AfterInitialize(dictionary);
        //ログインお知らせ群カルーセルデータ
        LoginAttentionGroupCdCountdown = dictionary.ConvertToEntity<LoginAttentionGroupCdCountdown>(ValueKey.LoginAttentionGroup);
        // ログインお知らせ一覧の取得
        LoginAttentionCdCountdowns = dictionary.ConvertToEntityList<LoginAttentionCdCountdown>(ValueKey.LoginAttentions);
    }

}
