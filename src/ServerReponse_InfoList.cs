/*
 * Turns a response dictionary into a typed notice list: a list of official site entries plus an
 * HTML template string kept as sent.
 */
using System.Collections.Generic;
using GameKit;

/// <summary>
/// お知らせ情報一覧を取得するAPIのレスポンス用API
/// </summary>
public class InfoListResponse : ServerResponse
{
    public List<OfficialSiteInfo> Infos { get; private set; }
    public string HtmlTemplate { get; private set; }

    protected override void AfterInitialize(System.Collections.IDictionary dictionary)
    {
        // 公式サイト情報の取得
        Infos = dictionary.ConvertToEntityList<OfficialSiteInfo>(ValueKey.InfosKey);
        // お知らせ情報の取得
        HtmlTemplate = dictionary.Value<string>(ValueKey.HtmlTemplate);
    }

    /// <summary>
    /// Wire key names; they must match the field names in the response payload.
    /// </summary>
    class ValueKey
    {
        public static readonly string InfosKey = "infos";
        public static readonly string HtmlTemplate = "html_template";
    }
}
