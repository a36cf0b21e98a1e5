// Stand-in for the Java side of the store billing plug-in (jp.co.beltedor.unity_plugins.purchasing.PurchasePlugin): billing is unavailable.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Billing
{
    /// <summary>
    /// The plug-in's Java class as the game calls it through AndroidJavaObject: "init" names the GameObject that gets the
    /// answers, "addSku" adds a product, "getItemList" asks the store for the products. There is no store here: getItemList
    /// is answered on the next frame with OnErrorFromPlayStore (billing unavailable) to that GameObject.
    /// </summary>
    static class PlayStoreBilling
    {
        const string ClassName = "jp.co.beltedor.unity_plugins.purchasing.PurchasePlugin";
        const long BillingUnavailable = 3;

        static readonly ConditionalWeakTable<AndroidJavaObject, string> receivers = new ConditionalWeakTable<AndroidJavaObject, string>();

#pragma warning disable CA2255 // the Java side is there as soon as the plug-ins are loaded
        [ModuleInitializer]
        internal static void Register()
        {
            AndroidJavaObject.StandIns[ClassName] = Call;
        }
#pragma warning restore CA2255

        static object Call(AndroidJavaObject plugin, string method, object[] args)
        {
            string receiver;
            if (method == "init" && args.Length > 0)
                receivers.AddOrUpdate(plugin, args[0] as string);
            else if (method == "getItemList" && receivers.TryGetValue(plugin, out receiver))
                EngineLoop.Post(() =>
                {
                    GameObject go = GameObject.Find(receiver);
                    if (go != null)
                        go.SendMessage("OnErrorFromPlayStore", MiniJSON.Json.Serialize(new Dictionary<string, object> { { "response", BillingUnavailable } }),
                            SendMessageOptions.DontRequireReceiver);
                });
            return null;
        }
    }
}
