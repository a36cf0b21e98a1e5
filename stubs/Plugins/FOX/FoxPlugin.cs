// Stand-in for the F.O.X SDK's FoxPlugin (CyberZ Force Operation X ad-tracking plug-in).
using UnityEngine;

/// <summary>Conversion and event tracking. Nothing is tracked here: every call is accepted and dropped.</summary>
public class FoxPlugin : MonoBehaviour
{
    public static void sendLtv(int cvId)
    {
    }

    public static void sendLtv(int cvId, string buid)
    {
    }

    public static void addParameter(string name, string value)
    {
    }

    public static void sendEventPurchase(
        string eventName,
        string action,
        string label,
        string orderId,
        string sku,
        string itemName,
        double price,
        int quantity,
        string currency)
    {
    }
}
