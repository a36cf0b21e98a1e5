/*
 * Login attention variant for a countdown. On top of LoginAttention it reads a list of song titles
 * and a watchword availability flag. It also exposes two external link texts and URLs, a
 * watchword, its URL, and a message for when the watchword is unavailable, all taken from TextMap
 * under its own keys.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class LoginAttentionCdCountdown : LoginAttention
{
    #region Property
    public string ExternalURLButtonText1{get {return this.TextMap.Get<string>(TextMapKey.ExternalURLButton1);}}
    public string ExternalURL1{get {return this.TextMap.Get<string>(TextMapKey.ExternalURL1);}}
    public string ExternalURLButtonText2{get {return this.TextMap.Get<string>(TextMapKey.ExternalURLButton2);}}
    public string ExternalURL2{get {return this.TextMap.Get<string>(TextMapKey.ExternalURL2);}}
    public string Watchword{get {return this.TextMap.Get<string>(TextMapKey.Watchword);}}
    public string WatchwordURL {get{return this.TextMap.Get<string>(TextMapKey.WatchwordURL);}}
    public string WatchWordUnavailableMessage {get{return this.TextMap.Get<string>(TextMapKey.WatchWordUnavailableMessage);}}
    public List<string> SongTitles { get; set; }
    public bool IsWatchwordAvailable { get; set; }
    #endregion

    #region Override
    protected override void AfterInitialize(IDictionary dictionary)
    {
        // Runs LoginAttention's hook first so PublishedDayCount is filled; without this call the
        // count stays 0 and IsPublished would read false.
        base.AfterInitialize(dictionary);

        this.SongTitles = dictionary.List<string>(ValueKey.SongTitles);
        this.IsWatchwordAvailable = dictionary.Value<bool>(ValueKey.IsWatchwordAvailable);
    }
    #endregion

    #region Inner classes
    class ValueKey
    {
        /// <summary>
        /// The key really ends in a question mark and must match the data exactly.
        /// </summary>
        public static readonly string IsWatchwordAvailable = "watchword_available?";
        public static readonly string SongTitles = "song_titles";
    }

    /// <summary>
    /// Separate from LoginAttention's text keys; the inherited play-list properties still use
    /// those.
    /// </summary>
    static class TextMapKey
    {
        public static readonly string ExternalURLButton1 = "external_url_button1";
        public static readonly string ExternalURL1 = "external_url1";
        public static readonly string ExternalURLButton2 = "external_url_button2";
        public static readonly string ExternalURL2 = "external_url2";
        public static readonly string Watchword = "watchword";
        public static readonly string WatchwordURL = "watchword_url";
        public static readonly string WatchWordUnavailableMessage = "watchword_unavailable_message";
    }
    #endregion
}
