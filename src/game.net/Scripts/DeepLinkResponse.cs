/*
 * Turns a deep-link server reply into two read-only values: whether the request succeeded and the
 * failure message. AfterInitialize reads both by key.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;

//DeepLinkResponse
public class DeepLinkResponse : ServerResponse
{
    /// <summary>
    /// Keys of the reply dictionary; each string must match the server's field name exactly, or
    /// that value is not found.
    /// </summary>
    private class ValueKey
    {
        public static readonly string Success = "success";
        public static readonly string FailedMessage = "failed_message";
    }

    public DeepLinkResponse() { }

    public bool Success { get; private set; }
    public string FailedMessage { get; private set; }

    protected override void AfterInitialize(IDictionary dictionary)
    {
        Success = dictionary.Value<bool>(ValueKey.Success);
        FailedMessage = dictionary.Value<string>(ValueKey.FailedMessage);
    }
}
