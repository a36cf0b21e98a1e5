// Stand-in for NativeGallery (yasirkula's native gallery plug-in): permissions and saving to the gallery.
/// <summary>The device photo gallery. Permission is never granted here, so nothing is saved.</summary>
public static class NativeGallery
{
    public enum Permission
    {
        Denied = 0,
        Granted = 1,
        ShouldAsk = 2
    }

    /// <summary>Told the error of a save, or null when it succeeded.</summary>
    public delegate void MediaSaveCallback(string error);

    public static Permission CheckPermission()
    {
        return Permission.Denied;
    }

    public static Permission RequestPermission()
    {
        return Permission.Denied;
    }

    /// <summary>Saves the image bytes into the album; without permission the callback is told why it was not saved.</summary>
    public static Permission SaveImageToGallery(byte[] mediaBytes, string album, string filenameFormatted, MediaSaveCallback callback = null)
    {
        Permission permission = RequestPermission();
        if (permission != Permission.Granted && callback != null)
        {
            callback("not permitted");
        }
        return permission;
    }
}
