// Stand-in for UniAndroidPermission (Android runtime permission plug-in): AndroidPermission and UniAndroidPermission; the device's permission dialog has no user and grants what is asked.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Android runtime permissions the game asks for.</summary>
public enum AndroidPermission
{
    CAMERA
}

/// <summary>Asks Android for runtime permissions. Nobody is there to answer the device's dialog: every request is granted.</summary>
public class UniAndroidPermission : MonoBehaviour
{
    private static readonly HashSet<AndroidPermission> granted = new HashSet<AndroidPermission>();

    public static bool IsPermitted(AndroidPermission permission)
    {
        return granted.Contains(permission);
    }

    /// <summary>Asks for the permission; the device's dialog, with no user before it, grants it.</summary>
    public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        granted.Add(permission);
        if (onAllow != null)
        {
            onAllow();
        }
    }
}
