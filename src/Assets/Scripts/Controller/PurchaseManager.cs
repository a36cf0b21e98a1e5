/*
 * Wraps the platform PurchasePlugin as a singleton GameObject and turns the plugin's result calls
 * into per-purchase callbacks. Init must run before Purchase, because Purchase calls the plugin
 * that Init sets. Each Purchase call replaces all three callbacks, so the plugin's results reach
 * only the callbacks of the latest Purchase. A result whose callback was not given is ignored.
 */
using GameKit;
using System;
using UnityEngine;

/// <summary>
/// 各プラットフォーム用のPurchasePluginをいい感じに扱う
/// </summary>
public class PurchaseManager : SingletonGameObject<PurchaseManager>
{
    private PurchasePlugin purchasePlugin;

    private Action<string> completedCallback;

    private Action<string> failedCallback;

    private Action<string> deferredCallback;

    /// <summary>
    /// プラグインのセットアップ処理を呼ぶ
    /// </summary>
    public void Init()
    {
        // プラットフォーム用のプラグインを取得する
        purchasePlugin = PurchasePlugin.GetInstance();
        // The plugin is given this GameObject's name.
        purchasePlugin.Init(name);
    }

    /// <summary>
    /// 引数のIDの商品を購入する
    /// </summary>
    public bool Purchase(string productId, string userId, Action<string> completed = null, Action<string> failed = null, Action<string> deferred = null)
    {
        completedCallback = completed;
        failedCallback = failed;
        deferredCallback = deferred;
        return purchasePlugin.Purchase(productId, userId);
    }

    /// <summary>
    /// 購入処理が中断されたままになっているかどうかを確認する
    /// </summary>
    public void ResumeFailedReceipt()
    {
        if (PlayerPrefs.GetInt("HistoryId", 0) != 0) {
        }
    }

    // プラグインから呼ばれるレシートの購入完了処理

    public void OnPurchaseSuccess(string result)
    {
        if (completedCallback == null) {
            return;
        }

        completedCallback(result);
    }

    /// <summary>
    /// プラグインから呼ばれるセットアップ失敗
    /// </summary>
    public void OnSetupFailed(string reason)
    {
        // Setup failures share failedCallback with purchase failures, so a setup failure reported
        // before any Purchase call is dropped.
        if (failedCallback == null) {
            return;
        }

        failedCallback(reason);
    }

    /// <summary>
    /// プラグインから呼ばれる決済失敗
    /// </summary>
    public void OnPurchaseFailed(string reason)
    {
        if (failedCallback == null) {
            return;
        }

        // 課金エラー時の処理コールバック
        failedCallback(reason);
    }

    /// <summary>
    /// プラグインから呼ばれる承認待ち（deferredステータス）
    /// </summary>
    public void OnPurchaseDeferred(string reason)
    {
        if (deferredCallback == null) {
            return;
        }

        deferredCallback(reason);
    }

    /// <summary>
    /// プラグインの後始末をする
    /// </summary>
    public void OnDestroy()
    {
        // The null check is needed because OnDestroy can run without Init having been called.
        if (purchasePlugin != null) {
            purchasePlugin.OnDestroy();
        }
    }
}
