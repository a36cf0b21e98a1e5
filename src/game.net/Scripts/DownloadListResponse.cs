/*
 * Server reply type that reads no keys; its ValueKey and AfterInitialize are empty and add no
 * properties.
 */
using System.Collections;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class DownloadListResponse : ServerResponse
{
    private class ValueKey
    {
    }

    public DownloadListResponse()
    {
    }

    protected override void AfterInitialize(IDictionary dictionary)
    {
    }
}
