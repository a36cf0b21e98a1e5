// Stand-in for the Bugsnag Unity notifier's Bugsnag (crash reporting plug-in).
using System.Collections.Generic;
using UnityEngine;

/// <summary>Crash reporting settings and report metadata; no report is ever sent here.</summary>
public class Bugsnag : MonoBehaviour
{
    static readonly Dictionary<string, Dictionary<string, string>> metaData = new Dictionary<string, Dictionary<string, string>>();

    /// <summary>The stage reports are filed under ("development", "production", ...).</summary>
    public static string ReleaseStage { get; set; }

    /// <summary>Where in the app the user is (the current screen).</summary>
    public static string Context { get; set; }

    /// <summary>Adds a key and value to the named tab of every report.</summary>
    public static void AddToTab(string tabName, string attributeName, string attributeValue)
    {
        if (tabName == null || attributeName == null)
        {
            return;
        }
        Dictionary<string, string> tab;
        if (!metaData.TryGetValue(tabName, out tab))
        {
            tab = new Dictionary<string, string>();
            metaData[tabName] = tab;
        }
        tab[attributeName] = attributeValue;
    }
}
