/*
 * Static store for values handed over by native code: the launch URL, clipboard text and a set of
 * installed app identifiers. GetHostOnLaunch and GetQueryOnLaunch parse the stored launch URL on
 * each call and return empty strings when it is missing or not an absolute URI. ClearUriOnLaunch
 * drops the URL once it has been handled. CheckInstalled picks the URL scheme on iPhone and the
 * package name elsewhere, then looks it up among the values passed to SetInstalled.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 端末のネイティブ機能(起動URL、クリップボード、他アプリのインストール確認)
/// ネイティブ側から渡された値を保持して返す
/// </summary>
public static class NativeUtil
{
    private static string uriOnLaunch;
    /// <summary>
    /// Starts empty, and null is stored as empty, so GetClipboard never returns null.
    /// </summary>
    private static string clipboardText = string.Empty;
    /// <summary>
    /// The HashSet ignores duplicate registrations, and empty identifiers are never added.
    /// </summary>
    private static readonly HashSet<string> installedApplications = new HashSet<string>();

    /// <summary>
    /// アプリを起動(復帰)したURL(URLスキーム)を設定する。ネイティブ側が起動時に呼ぶ
    /// </summary>
    public static void SetUriOnLaunch(string uri)
    {
        uriOnLaunch = uri;
    }

    /// <summary>
    /// 起動URLのホスト部分(例: "scheme://deeplink?key=a" なら "deeplink")。無ければ空文字
    /// </summary>
    public static string GetHostOnLaunch()
    {
        Uri uri = ParseUriOnLaunch();
        return uri != null ? uri.Host : string.Empty;
    }

    /// <summary>
    /// 起動URLのクエリ部分("?" を除く)。無ければ空文字
    /// </summary>
    public static string GetQueryOnLaunch()
    {
        Uri uri = ParseUriOnLaunch();
        if (uri == null || string.IsNullOrEmpty(uri.Query))
        {
            return string.Empty;
        }
        return uri.Query.TrimStart('?');
    }

    /// <summary>
    /// 処理済みの起動URLを消す
    /// </summary>
    public static void ClearUriOnLaunch()
    {
        uriOnLaunch = null;
    }

    public static void SetClipboard(string text)
    {
        clipboardText = text ?? string.Empty;
    }

    public static string GetClipboard()
    {
        return clipboardText;
    }

    /// <summary>
    /// インストール済みのアプリとして登録する(iOS は URLスキーム、Android はパッケージ名)
    /// </summary>
    public static void SetInstalled(string urlSchemaOrPackageName)
    {
        if (!string.IsNullOrEmpty(urlSchemaOrPackageName))
        {
            installedApplications.Add(urlSchemaOrPackageName);
        }
    }

    /// <summary>
    /// 他のアプリがインストールされているか(iOS は URLスキーム、Android はパッケージ名で調べる)
    /// </summary>
    public static bool CheckInstalled(string urlSchema, string packageName)
    {
        // Every platform other than the iPhone player, the editor included, checks the package
        // name.
        string key = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ? urlSchema : packageName;
        return !string.IsNullOrEmpty(key) && installedApplications.Contains(key);
    }

    private static Uri ParseUriOnLaunch()
    {
        if (string.IsNullOrEmpty(uriOnLaunch))
        {
            return null;
        }
        Uri uri;
        // A relative or malformed URL gives null, so the getters return empty strings instead of
        // throwing.
        return Uri.TryCreate(uriOnLaunch, UriKind.Absolute, out uri) ? uri : null;
    }
}
