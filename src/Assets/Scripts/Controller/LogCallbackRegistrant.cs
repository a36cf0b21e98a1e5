/*
 * While registered, passes every Unity log message on to the subscribers of LogCallback. Prepare
 * installs the forwarding handler and Cleanup removes it; subscribers stay attached but receive
 * nothing until Prepare runs again.
 */
using UnityEngine;

/// <summary>
/// ログコールバックの登録を制御する
/// </summary>
public static class LogCallbackRegistrant
{
    public static event Application.LogCallback LogCallback;

    public static void Prepare()
    {
        Application.RegisterLogCallback(HandleLog);
    }

    public static void Cleanup()
    {
        Application.RegisterLogCallback(null);
    }

    private static void HandleLog(string condition, string stackTrace, LogType type)
    {
        if (LogCallback != null) {
            LogCallback(condition, stackTrace, type);
        }
    }
}
