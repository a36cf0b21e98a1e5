/// <summary>
/// Group variant adding an external link's button text and URL, read from the inherited TextMap
/// under its own keys, alongside the inherited background asset code.
/// </summary>
public class LoginAttentionGroupCdCountdown : LoginAttentionGroup
{
    #region Property
    public string ExternalURLButtonText{get {return this.TextMap.Get<string>(TextMapKey.ExternalURLButton);}}
    public string ExternalURL{get {return this.TextMap.Get<string>(TextMapKey.ExternalURL);}}
    #endregion

    #region Inner classes
    static class TextMapKey
    {
        public static readonly string ExternalURLButton = "external_url_button";
        public static readonly string ExternalURL = "external_url";
    }
    #endregion
}
