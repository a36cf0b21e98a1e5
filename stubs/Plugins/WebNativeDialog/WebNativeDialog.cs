// Stand-in for WebNativeDialog (WebGL native input dialog plug-in).
/// <summary>
/// A browser text-input dialog. Nothing is shown here: a dialog closes at once, not canceled,
/// with the text it was set up with.
/// </summary>
public static class WebNativeDialog
{
    static string dialogValue = string.Empty;

    /// <summary>Opens the overlay dialog with a title, default text and button captions.</summary>
    public static void SetUpOverlayDialog(string title, string defaultValue, string okButton, string cancelButton)
    {
        dialogValue = defaultValue ?? string.Empty;
    }

    public static bool IsOverlayDialogActive()
    {
        return false;
    }

    public static bool IsOverlayDialogCanceled()
    {
        return false;
    }

    public static string GetOverlayDialogValue()
    {
        return dialogValue;
    }
}
