/*
 * Login attention entity that adds a published day count to LoginAttentionBase. It exposes icon
 * and background asset codes, plus a play-list link text and URL, all looked up by fixed keys in
 * the inherited maps.
 */
using System.Collections;
using GameKit;

public class LoginAttention : LoginAttentionBase
{
    #region Property
    public string IconAssetCode{get {return this.AssetCodeMap.AssetCode(AssetCodeKey.Icon);}}
    public string BackgroundAssetCode{get {return this.AssetCodeMap.AssetCode(AssetCodeKey.Background);}}
    /// <summary>
    /// Derived from PublishedDayCount on each read: 1 or more means published, while 0 or a
    /// negative count does not.
    /// </summary>
    public bool IsPublished{get {return this.PublishedDayCount > 0;}}
    public int PublishedDayCount { get; set; }
    public string PlayListExternalURLButtonText1{get {return this.TextMap.Get<string>(TextMapKey.PlayListExternalURLButton1);}}
    public string PlayListExternalURL1{get {return this.TextMap.Get<string>(TextMapKey.PlayListExternalURL1);}}
    #endregion

    #region Override LoginAttentionBase
    override protected void AfterInitialize(IDictionary dictionary)
    {
        // Subclasses such as LoginAttentionCdCountdown call this through base to keep the day
        // count filled.
        this.PublishedDayCount = dictionary.Value<int>(ValueKey.PublishedDayCount);
    }
    #endregion

    #region Inner classes
    static class AssetCodeKey
    {
        public static readonly string Icon = "icon";
        public static readonly string Background = "background";
    }

    class ValueKey
    {
        public static readonly string PublishedDayCount = "published_day_count";
    }

    static class TextMapKey
    {
        public static readonly string PlayListExternalURLButton1 = "play_list_external_url_button1";
        public static readonly string PlayListExternalURL1 = "play_list_external_url1";
    }
    #endregion
}
