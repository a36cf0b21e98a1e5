// Stand-in for NGUI's Localization (NGUI plug-in): the game ships no NGUI localization file, so every key reads as itself.
public static class Localization
{
    private static string mLanguage = "";

    // The current language.
    public static string language
    {
        get { return mLanguage; }
        set { mLanguage = value ?? ""; }
    }

    // The text for the key in the current language: the key itself, as no language has a dictionary here.
    public static string Get(string key)
    {
        return key;
    }
}
