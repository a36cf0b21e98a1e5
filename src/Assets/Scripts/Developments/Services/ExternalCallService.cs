/*
 * Exchanges requests and answers with the hosting web page. Each request clears its slot in store
 * and asks the page through Application.ExternalCall, then a coroutine polls once per frame until
 * a public setter fills the slot again. The answer has to come in through SetClientIdForDmmUser or
 * SetPaymentResult after the request starts for the coroutine to finish.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using GameKit;

public class ExternalCallService : Service<ExternalCallService>
{
    private class InterfameName
    {
        public static readonly string ClientId = "client_id";
        public static readonly string PaymentResult = "payment_result";
    }

    private Dictionary<string, string> store = new Dictionary<string, string>();

    public void SetClientIdForDmmUser(string clientId)
    {
        store[InterfameName.ClientId] = clientId;
    }

    public void SetPaymentResult(string arg)
    {
        store[InterfameName.PaymentResult] = arg;
    }

    public IEnumerator GetClientIdForDmmUser(Action<string> collback)
    {
        // Resetting the slot to null first makes the loop wait for a fresh answer rather than a
        // value left from an earlier request.
        store[InterfameName.ClientId] = null;
        UnityEngine.Application.ExternalCall("requestUserClientId");

        while (store[InterfameName.ClientId] == null)
        {
            yield return null;
        }

        if (collback != null)
        {
            collback(store[InterfameName.ClientId]);
        }
    }

    public IEnumerator RequestPurchase(Coin coin, Action OnSucceeded, Action OnFailed, Action OnCancelled)
    {
        store[InterfameName.PaymentResult] = null;

        var paymentInfo = new Dictionary<string, string>();
        paymentInfo.Add("sku_id", coin.Identifier);
        // The price is sent as text from Coin.Price.ToString(), and the count is always one.
        paymentInfo.Add("price", coin.Price.ToString());
        paymentInfo.Add("count", "1");
        paymentInfo.Add("name", coin.Name);
        paymentInfo.Add("description", coin.Description);
        UnityEngine.Application.ExternalCall("requestPurchase", MiniJSON.Json.Serialize(paymentInfo));

        while (store[InterfameName.PaymentResult] == null)
        {
            yield return null;
        }

        // The answer arrives as URI-escaped JSON. Its "key" field selects which callback runs, and
        // any other value runs none.
        IDictionary result = (IDictionary) MiniJSON.Json.Deserialize(Uri.UnescapeDataString(store[InterfameName.PaymentResult]));
        switch (result.Value<string>("key"))
        {
            case "purchaseSucceeded":
                if (OnSucceeded != null)
                {
                    OnSucceeded();
                }

                break;
            case "purchaseFailed":
                if (OnFailed != null)
                {
                    OnFailed();
                }

                break;
            case "purchaseCancelled":
                if (OnCancelled != null)
                {
                    OnCancelled();
                }

                break;
        }
    }
}
