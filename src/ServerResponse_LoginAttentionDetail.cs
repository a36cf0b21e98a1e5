/*
 * Reads the detail of one login notice: the notice group, the notice, a BGM asset code and the
 * list of published notice ids, each read from its own key.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// お知らせ情報の詳細情報を取得するAPIのレスポンス用API
/// </summary>
public class LoginAttentionDetailResponse : ServerResponse
{
    public LoginAttentionGroup LoginAttentionGroup { get; private set; }
    public LoginAttention LoginAttention { get; private set; }
    public string BgmAssetCode { get; private set; }
    public List<int> PublishedLoginAttentionIds { get; private set; }

    /// <summary>
    /// Protected so subclasses such as the countdown response can read the same keys instead of
    /// declaring their own.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string LoginAttentionGroup = "login_attention_group";
        public static readonly string LoginAttention = "login_attention";
        public static readonly string BgmAssetCode = "bgm_asset_code";
        public static readonly string PublishedLoginAttentionIds = "published_login_attention_ids";
    }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // お知らせグループ情報の取得
        LoginAttentionGroup = dictionary.ConvertToEntity<LoginAttentionGroup>(ValueKey.LoginAttentionGroup);
        LoginAttention = dictionary.ConvertToEntity<LoginAttention>(ValueKey.LoginAttention);
        BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
        // Read as plain ints with List rather than converted to entities.
        PublishedLoginAttentionIds = dictionary.List<int>(ValueKey.PublishedLoginAttentionIds);
    }
}
