using UnityEngine;

/// <summary>
/// 課金プラグイン (jp.co.beltedor.unity_plugins.purchasing.PurchasePlugin) の C# 側
/// 結果はプラグインから Init で渡した GameObject にメッセージで返る
/// (OnPurchaseSuccess / OnPurchaseFailed / OnPurchaseDeferred / OnSetupFailed)
/// この環境にはストアの課金が無いので、購入は常に「課金できない」で失敗を返す
/// </summary>
public class PurchasePlugin
{
    /// <summary>ストア課金が使えない (BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE)</summary>
    private const int BillingUnavailable = 3;

    private string callbackObjectName;

    public static PurchasePlugin GetInstance()
    {
        return new PurchasePlugin();
    }

    /// <summary>
    /// 結果を受け取る GameObject の名前を登録する
    /// </summary>
    public void Init(string gameObjectName)
    {
        callbackObjectName = gameObjectName;
    }

    /// <summary>
    /// 商品を購入する。購入処理が始まったかを返す (課金できないので常に false)
    /// 失敗は OnPurchaseFailed で通知する
    /// </summary>
    public bool Purchase(string productId, string userId)
    {
        SendMessage("OnPurchaseFailed", MiniJSON.Json.Serialize(new System.Collections.Generic.Dictionary<string, object>
        {
            { "response", (long)BillingUnavailable },
            { "sku", productId },
        }));
        return false;
    }

    public void OnDestroy()
    {
        callbackObjectName = null;
    }

    private void SendMessage(string methodName, string message)
    {
        if (string.IsNullOrEmpty(callbackObjectName))
        {
            return;
        }
        var receiver = GameObject.Find(callbackObjectName);
        if (receiver != null)
        {
            receiver.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
        }
    }
}
