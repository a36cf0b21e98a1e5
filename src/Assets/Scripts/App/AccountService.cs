/*
 * Reads and writes the device client id kept in preferences.
 */
using GameKit;

/// <summary>
/// 端末のアカウント(クライアントID)を管理する
/// </summary>
public class AccountService : Service<AccountService>
{
    /// <summary>
    /// 保存されているクライアントID(無ければ null)
    /// </summary>
    public string ClientID
    {
        // Read on every access with no caching, so a value set by SetDebugClientID shows up at
        // once.
        get { return PrefUtil.GetString(PrefUtil.PrefKey.AccountPrefKey); }
    }

    /// <summary>
    /// デバッグビルド用に、設定ファイルのクライアントIDを使うようにする
    /// </summary>
    public void SetDebugClientID(string clientId)
    {
        // An empty or null id is ignored, so the stored id stays as it is.
        if (string.IsNullOrEmpty(clientId))
        {
            return;
        }
        PrefUtil.SetString(PrefUtil.PrefKey.AccountPrefKey, clientId);
    }
}
