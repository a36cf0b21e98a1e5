// Stand-in for NativeGallery (yasirkula's native gallery plug-in): permissions and saving to the gallery.
using System.IO;
using UnityEngine;

/// <summary>
/// The device photo gallery: an album is a folder under Application.persistentDataPath. Asked for the permission, the user
/// allows it (a test's own call may make the user refuse it).
/// </summary>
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

    /// <summary>What the user answers when the device asks for the permission.</summary>
    public static Permission UserAnswer = Permission.Granted;

    private static bool asked;

    /// <summary>ShouldAsk until the permission was asked for, then the user's answer.</summary>
    public static Permission CheckPermission()
    {
        return asked ? UserAnswer : Permission.ShouldAsk;
    }

    public static Permission RequestPermission()
    {
        asked = true;
        return UserAnswer;
    }

    /// <summary>Saves the image bytes into the album's folder; without permission the callback is told why it was not saved.</summary>
    public static Permission SaveImageToGallery(byte[] mediaBytes, string album, string filenameFormatted, MediaSaveCallback callback = null)
    {
        Permission permission = RequestPermission();
        if (permission != Permission.Granted)
        {
            if (callback != null)
            {
                callback("not permitted");
            }
            return permission;
        }
        string folder = Path.Combine(Application.persistentDataPath, album);
        Directory.CreateDirectory(folder);
        // The file name is used as given, so an existing file is overwritten. NativeGallery
        // instead replaces a {0} in the name with a number so that names stay unique.
        File.WriteAllBytes(Path.Combine(folder, filenameFormatted), mediaBytes);
        if (callback != null)
        {
            callback(null);
        }
        return permission;
    }
}
