// Stand-in for the F.O.X SDK's FoxAnalyticsSession (CyberZ Force Operation X ad-tracking plug-in).
using UnityEngine;

/// <summary>Tracks app sessions once on an object; nothing is tracked here.</summary>
public class FoxAnalyticsSession : MonoBehaviour
{
}
