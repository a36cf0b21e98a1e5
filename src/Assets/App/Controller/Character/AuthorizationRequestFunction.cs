/*
 * Checks an Android runtime permission and reports the result through one of two callbacks. An
 * already granted permission calls onAuthorized at once; otherwise the permission is requested and
 * the outcome is routed to a callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Android の実行時パーミッションを確かめ、無ければユーザーに求める
/// 許可された時だけ onAuthorized、拒否された時は onDenied を呼ぶ
/// </summary>
public class AuthorizationRequestFunction : MonoBehaviour
{
    public void StartAuthorization(AndroidPermission permission, Action onAuthorized, Action onDenied)
    {
        if (UniAndroidPermission.IsPermitted(permission))
        {
            Call(onAuthorized);
            return;
        }

        // Only the first callback leads to onAuthorized; the other two both lead to onDenied.
        UniAndroidPermission.RequestPremission(permission,
            () => { Call(onAuthorized); },
            () => { Call(onDenied); },
            () => { Call(onDenied); });
    }

    /// <summary>
    /// Null callbacks are skipped, so callers may pass null for outcomes they ignore.
    /// </summary>
    private static void Call(Action action)
    {
        if (action != null)
        {
            action();
        }
    }
}
