/*
 * Posts a new locale for the user and pairs the call with a LocaleUpdateResponse. The locale
 * passed to the constructor is the only value sent.
 */
using System.Collections.Generic;

public class LocaleUpdateRequest : ServerRequest
{
    private string locale;
    public LocaleUpdateRequest(string locale)
    {
        this.locale = locale;
    }

    public override MethodType MethodType => MethodType.POST;

    /// <summary>
    /// Unlike most paths here, this one ends in ".mpac".
    /// </summary>
    public override string RequestPath => "/user/locale.mpac";

    public override Dictionary<string, object> CreateQueryDictionary()
    {
        var dictionary = new Dictionary<string, object>();
        // The locale is added even when it is null or empty; no check is made.
        dictionary.Add(ValueKey.Locale, this.locale);
        return dictionary;
    }

    public override ServerResponse CreateResponse() => new LocaleUpdateResponse();

    private class ValueKey
    {
        public static readonly string Locale = "locale";
    }
}
