// Stand-in for UniAndroidPermission (Android runtime permission plug-in): AndroidPermission and UniAndroidPermission.
using System;
using UnityEngine;

/// <summary>Android runtime permissions the game asks for.</summary>
public enum AndroidPermission
{
    CAMERA
}

/// <summary>Asks Android for runtime permissions. Permission is never given here.</summary>
public class UniAndroidPermission : MonoBehaviour
{
    public static bool IsPermitted(AndroidPermission permission)
    {
        return false;
    }

    /// <summary>Asks for the permission; the user's answer here is always a denial.</summary>
    public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        if (onDeny != null)
        {
            onDeny();
        }
    }
}
