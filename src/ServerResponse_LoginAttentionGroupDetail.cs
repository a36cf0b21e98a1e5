/*
 * Reads a login notice group with its notices: the group entity, the notice list and two asset
 * code strings for the background and BGM, each from its own key.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// お知らせ情報の詳細一覧情報を取得するAPIのレスポンス用API
/// </summary>
public class LoginAttentionGroupDetailResponse : ServerResponse
{
    public LoginAttentionGroup LoginAttentionGroup { get; private set; }
    public List<LoginAttention> LoginAttentions { get; private set; }
    public string BackgroundAssetCode { get; private set; }
    public string BgmAssetCode { get; private set; }

    /// <summary>
    /// Protected so the countdown subclass reuses these keys, including login_attentions, when it
    /// re-reads the same entries.
    /// </summary>
    protected class ValueKey
    {
        public static readonly string LoginAttentionGroup = "login_attention_group";
        public static readonly string LoginAttentions = "login_attentions";
        public static readonly string BackgroundAssetCode = "background_asset_code";
        public static readonly string BgmAssetCode = "bgm_asset_code";
    }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // お知らせグループ情報の取得
        LoginAttentionGroup = dictionary.ConvertToEntity<LoginAttentionGroup>(ValueKey.LoginAttentionGroup);
        // お知らせ一覧の取得
        LoginAttentions = dictionary.ConvertToEntityList<LoginAttention>(ValueKey.LoginAttentions);
        // Asset codes are kept as raw strings; nothing here loads the assets.
        BackgroundAssetCode = dictionary.Value<string>(ValueKey.BackgroundAssetCode);
        BgmAssetCode = dictionary.Value<string>(ValueKey.BgmAssetCode);
    }

}
