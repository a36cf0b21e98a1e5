/*
 * Runs the coin shop screen: on appearing it chains an optional resend of an unfinished purchase,
 * an age check, a parental-consent step and the coin list load, each step waiting for the previous
 * one's completion callback. The coin list comes from the server, and an Android plugin then fills
 * in store titles and prices through OnDataFromPlayStore before the grid is rebuilt. A purchase
 * saves its billing data to prefs before sending it to the server and deletes it only after the
 * server accepts it, so onAppear can resend it later. purchaseListResponse and userAge carry
 * results from one step to the next.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;

using GameKit;

public class PurchaseController : AppPrefabController
{
	public static string PrefabDirPath
	{
		get { return "Prefabs/Purchase"; }
	}
	public static string PrefabName
	{
		get { return "PurchaseController"; }
	}
	/// <summary>
	/// Server-side purchase result codes; none of them is read in this class.
	/// </summary>
	public const int NO_PRODUCT_ID_PROVIDED = 1;
	public const int NO_HISTORY_ID_PROVIDED = 2;
	public const int INVALID_RECEIPT_DATA = 3;
	public const int INVALID_PRODUCT_ID = 4;
	public const int INVALID_HISTORY_ID = 5;
	public const int STATUS_INVALID = 6;
	public const int SIGNATURE_INVALID = 7;
	public const int ORDER_ID_INVALID = 8;
	public const int DATA_SAVE_FAILED = 9;
	public const int PACKAGE_NAME_INVALID = 10;
	public const int PURCHASE_STATE_BLANK = 11;
	public const int PURCHASE_STATE_INVALID = 12;
	public const int OTHER_ERROR = 100;
	
	public const int BILLING_RESPONSE_RESULT_OK = 0;
	public const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
	public const int BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3;
	public const int BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE = 4;
	public const int BILLING_RESPONSE_RESULT_DEVELOPER_ERROR = 5;
	public const int BILLING_RESPONSE_RESULT_ERROR = 6;
	public const int BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7;
	public const int BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8;
	
	/// <summary>
	/// Negative client-side codes start at -1000; OnClickPurchase compares IABHELPER_USER_CANCELLED
	/// with the "response" field of an error payload.
	/// </summary>
	public const int IABHELPER_ERROR_BASE = -1000;
	public const int IABHELPER_REMOTE_EXCEPTION = -1001;
	public const int IABHELPER_BAD_RESPONSE = -1002;
	public const int IABHELPER_VERIFICATION_FAILED = -1003;
	public const int IABHELPER_SEND_INTENT_FAILED = -1004;
	public const int IABHELPER_USER_CANCELLED = -1005;
	public const int IABHELPER_UNKNOWN_PURCHASE_RESPONSE = -1006;
	public const int IABHELPER_MISSING_TOKEN = -1007;
	public const int IABHELPER_UNKNOWN_ERROR = -1008;
	public const int IABHELPER_SUBSCRIPTIONS_NOT_AVAILABLE = -1009;
	public const int IABHELPER_INVALID_CONSUMPTION = -1010;

	/// <summary>
	/// Pref keys for the last purchase's billing data. Their presence at onAppear means a purchase
	/// reached the store but the server never confirmed it.
	/// </summary>
	public static class PrefsKeys
	{
		public static readonly string ProductId = "Purchase.ProductId";
		public static readonly string OrderId = "Purchase.OrderId";
		public static readonly string PurchaseTime = "Purchase.PurchaseTime";
		public static readonly string PurchaseToken = "Purchase.PurchaseToken";
		public static readonly string SignedData = "Purchase.SignedData";
		public static readonly string Signature = "Purchase.Signature";
	}

	/// <summary>
	/// ConfirmParentAllow uses a strict comparison, so age 15 still needs consent and only 16 and
	/// over skips it.
	/// </summary>
	public const int NEED_PARENT_FORGIVENESS_AGE = 15;

	[SerializeField] CoinGridItem itemPrefab;
	[SerializeField] UIGrid coinGrid;

	/// <summary>
	/// Filled by ShowAgeConfirmView and refreshed by LoadSalableCoins. OnDataFromPlayStore writes
	/// store names and prices into its coins.
	/// </summary>
	PurchaseListResponse purchaseListResponse;
	/// <summary>
	/// Holds the chain's completion while the plugin fetches store data. It is handed on and
	/// cleared when the data arrives.
	/// </summary>
	Action loadCompleteAction = null;
	int userAge = 0;

	// BGM
	protected override string BGMAssetCode
	{
		get { return PreloadAssetCodes.BGMMain; }
	}

	// タイムアウト時間を一時的に変更
	protected override float ControllerTimeoutInterval
	{
		// Value is in seconds.
		get { return 3600; } // 1時間
	}

	//--------------------------------------------------------------
	// UIController
	//--------------------------------------------------------------
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		//プリロードから背景を取得
		string assetCode = PreloadAssetCodes.Background36;
		// The transition reports Completed only after the background texture has loaded and been
		// set.
		Service<PreloadAssetService>.SharedInstance.GetAsset(assetCode, (Asset _asset) =>
		{
			SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
			completion(ControllerTransitionStatus.Completed);
		});
	}
	public override void onAppear()
	{
		var actionChainManager = ActionChainManager.Create(gameObject);
		string productId = PrefUtil.GetString(PrefsKeys.ProductId);
		// Queued first so a leftover purchase reaches the server before the age check and the coin
		// list load.
		if (productId != null)
		{
			// 購入処理エラー時点で残存した情報が在れば、リトライ
			actionChainManager.Add((Action _completion) =>
			{
				RetrySendPurchaseFinish(_completion);
			});
		}

		actionChainManager.Add((Action _completion) =>
		{
			// 生年月日が未登録の場合、年齢確認view表示
			ShowAgeConfirmView(_completion);
		});
		actionChainManager.Add((Action _completion) =>
		{
			// 一定年齢に満たない場合は保護者の許可を要求する
			ConfirmParentAllow(_completion);
		});
		actionChainManager.Add((Action _completion) =>
		{
			LoadSalableCoins(_completion, false);
		});
		actionChainManager.Execute();
	}

	/// <summary>
	/// Rebuilds the same key set a fresh purchase callback delivers, so SendPurchaseFinish handles
	/// both cases alike. It passes isRetry true so the request carries retry=true.
	/// </summary>
	void RetrySendPurchaseFinish(Action completion)
	{
		var dict = new Dictionary<string, string>();
		dict["sku"] = PrefUtil.GetString(PrefsKeys.ProductId);
		dict["orderId"] = PrefUtil.GetString(PrefsKeys.OrderId);
		dict["purchaseTime"] = PrefUtil.GetString(PrefsKeys.PurchaseTime);
		dict["purchaseToken"] = PrefUtil.GetString(PrefsKeys.PurchaseToken);
		dict["originalJson"] = PrefUtil.GetString(PrefsKeys.SignedData);
		dict["signature"] = PrefUtil.GetString(PrefsKeys.Signature);
		SendPurchaseFinish(dict, true, completion);
	}

	void ShowAgeConfirmView(Action completion)
	{
		var request = new PurchaseListRequest();
		AppErrorHandler errorHandler = SetupErrorHandler();
		// Any failure here goes to SetupErrorHandler, which leaves the screen and never calls
		// completion, so the rest of the chain does not run.
		CommunicateServer(request, Loading.LoadingViewType.Normal, (ServerResponse _res) =>
		{
			purchaseListResponse = _res as PurchaseListResponse;
			if (!purchaseListResponse.IsBirthDateRegistered)
			{
				var purchasingAgeVerificationView = PresentModalView<PurchasingAgeVerificationView>(
				PurchasingAgeVerificationView.Prefab,
				LayerDefine.LayerDepth.ModalLayerL1,
				false,
				true);
				// Submitting registers the date and takes the age from that response. Cancelling
				// leaves the screen without completing, which ends the chain.
				purchasingAgeVerificationView.Initialize((DateTime birthDate) =>
				{
					var purchaseRegisterBirthDateRequest = new PurchaseRegisterBirthDateRequest(birthDate);
					AppErrorHandler purchaseRegisterBirthDateErrorHandler = SetupErrorHandler();
					CommunicateServer(purchaseRegisterBirthDateRequest, Loading.LoadingViewType.Normal, (ServerResponse _resRegist) =>
					{
						var purchaseRegisterBirthDateResponse = _resRegist as PurchaseRegisterBirthDateResponse;
						userAge = purchaseRegisterBirthDateResponse.Age;
						completion();
					}, purchaseRegisterBirthDateErrorHandler);
				}, () =>
				{
					BackWithControllerLevel();
				});
			}
			else
			{
				// When a birth date is already stored, the age from the list response is used and
				// no view is shown.
				userAge = purchaseListResponse.Age;
				completion();
			}
		}, errorHandler);
	}

	void BackWithControllerLevel()
	{
		Service<BackKeyService>.SharedInstance.ClearViewType();
		Service<BackKeyService>.SharedInstance.Execute();
	}

	/// <summary>
	/// Both failure paths show a dialog and then go back a controller level. Steps using this
	/// handler therefore abandon the screen instead of continuing.
	/// </summary>
	AppErrorHandler SetupErrorHandler()
	{
		var errorHandler = new AppErrorHandler(this);
		errorHandler.OnFailure = (AppStatus.Code _code) =>
		{
			string title = AppLocalization.Dictionary.Info;
			ShowDialogView(errorHandler.Status.Message,
				title,
				() => BackWithControllerLevel(),
				null,
				true, false, false);
		};
		errorHandler.OnNetworkError = (AppStatus.Code _code) =>
		{
			ShowDialogView(AppLocalization.Dictionary.ShopPurchaseNetworkErrorMessage,
				null,
				() => BackWithControllerLevel(),
				null,
				true, false, false);
		};
		return errorHandler;
	}

	void ConfirmParentAllow(Action completion)
	{
		// Example: userAge 16 completes at once, while 15 or the initial 0 shows the consent view.
		if (userAge > NEED_PARENT_FORGIVENESS_AGE)
		{
			completion();
			return;
		}

		var purchasingUnderAgeConfirmView = PresentModalView<PurchasingUnderAgeConfirmView>(
			PurchasingUnderAgeConfirmView.Prefab,
			LayerDefine.LayerDepth.ModalLayerL2,
			false,
			true);
		// Confirming continues the chain. Declining shows the parental-approval message and then
		// leaves the screen, so completion is never called.
		purchasingUnderAgeConfirmView.Initialize(
			() => completion(),
			() => {
				var title = AppLocalization.Dictionary.ShopUnderAgeConfirmTitle;
				ShowDialogView(AppLocalization.Dictionary.ShopParentsApprovalMessage,
					title,
					() => BackWithControllerLevel(),
					null,
					false, false, false);
			});
	}

	void LoadSalableCoins(Action completion, bool forceRequest)
	{
		// The cached list is reused only if it was fetched with a birth date already registered.
		// After a fresh registration the flag is false, so the list is requested again. After a
		// purchase forceRequest refetches it to show updated data.
		if (purchaseListResponse.IsBirthDateRegistered && !forceRequest)
		{
			UpdateView(completion);
		}
		else
		{
			var purchaseRequest = new PurchaseListRequest();
			AppErrorHandler errorHandler = SetupErrorHandler();
			CommunicateServer(purchaseRequest, Loading.LoadingViewType.Normal, (ServerResponse _res) =>
			{
				purchaseListResponse = _res as PurchaseListResponse;
				UpdateView(completion);
			}, errorHandler);
		}
	}

	void UpdateView(Action completion)
	{
		// Completion is not called here. It is held until the plugin answers in
		// OnDataFromPlayStore. The error handlers do not call it, so the chain stops there on a
		// store error.
		loadCompleteAction = completion;

		AndroidJavaObject purchase = new AndroidJavaObject("jp.co.beltedor.unity_plugins.purchasing.PurchasePlugin");
		// Passes this GameObject's name so the plugin can address its replies to it. Each coin
		// identifier is registered as a SKU before the item list is requested.
		purchase.Call("init", name);
		foreach(Coin coin in purchaseListResponse.Coins)
		{
			purchase.Call("addSku", coin.Identifier);
		}
		purchase.Call("getItemList");
	}

	public void OnDataFromPlayStore(string message)
	{
		var regexAppName = new Regex(" \\(あんさんぶるスターズ！\\)");
		var regexPrice = new Regex("[^0-9]");
		// The message is a JSON object keyed by SKU. Coins without an entry keep the name and
		// price from the server.
		IDictionary dict = MiniJSON.Json.Deserialize(message) as IDictionary;
		for (int i = 0; i < purchaseListResponse.Coins.Count; i++)
		{
			if (dict.Contains(purchaseListResponse.Coins[i].Identifier))
			{
				IDictionary storeInfo = (IDictionary)dict[purchaseListResponse.Coins[i].Identifier];
				// Removes the app-name suffix the store appends to product titles.
				string coinName = regexAppName.Replace((string)storeInfo["title"], string.Empty);
				purchaseListResponse.Coins[i].Name = coinName;
				// Strips every non-digit, so "¥1,200" becomes "1200" and then 1200. A price with
				// no digits leaves an empty string, which Convert.ToInt32 rejects with a
				// FormatException.
				string price = regexPrice.Replace((string)storeInfo["price"], string.Empty);
				purchaseListResponse.Coins[i].Price = Convert.ToInt32(price);
			}
		}

		// Clears the field before use so a later reply reaches SetCoinView with null and does not
		// rerun the chain step.
		Action completion = loadCompleteAction;
		loadCompleteAction = null;
		SetCoinView(completion);
	}

	public void OnErrorFromPlayStore(string message)
	{
		OnErrorFromStore();
	}

	public void OnErrorFromStore()
	{
		// Hides the loading view shown by the server request. The dialog then runs the back-key
		// action without first clearing the view type as BackWithControllerLevel does.
		SingletonGameObject<Loading>.SharedInstance.Hide();
		ShowDialogView(AppLocalization.Dictionary.ShopPurchaseNetworkErrorMessage,
			null,
			() => {
				Service<BackKeyService>.SharedInstance.Execute();
			},
			null,
			true, false, false);
	}

	/// <summary>
	/// Rebuilds the whole grid from purchaseListResponse, hides loading and then runs completion if
	/// one is given. It is also called with null, from OnDataFromPlayStore when no completion is
	/// pending.
	/// </summary>
	public void SetCoinView(Action completion)
	{
		// 古い表示を消去
		foreach (Transform child in coinGrid.transform)
		{
			coinGrid.RemoveChild(child);
			Destroy(child.gameObject);
		}

		// グリッドアイテム表示
		foreach (Coin coin in purchaseListResponse.Coins)
		{
			UIWidget gridItem = CreateGridItem(coin, purchaseListResponse.AssetDictionary);
			coinGrid.AddChild(gridItem.transform);
		}

		// グリッドの再配置
		coinGrid.Reposition();

		// ローディングを閉じる
		SingletonGameObject<Loading>.SharedInstance.Hide();

		// 何か行う必要のある処理があればやる
		if(completion != null)
		{
			completion();
		}
	}

	// Gird表示を生成
	private UIWidget CreateGridItem(Coin coin, Dictionary<string, Asset> assetDictionary)
	{
		GameObject obj = GameObjectUtil.CreateGameObject(itemPrefab.gameObject, coinGrid.gameObject);
		CoinGridItem item = obj.GetComponent<CoinGridItem>();
		// OnClickPurchase is passed as the item's tap callback, so each grid item starts a
		// purchase for its own coin.
		item.Initialize(coin, assetDictionary, OnClickPurchase);
		return obj.GetComponent<UIWidget>();
	}

	// 保有ジュエルボタンタップ
	public void OnClickRemainingCoin()
	{
		var request = new PurchaseRemainingPaidCoinRequest();
		// Uses the CommunicateServer overload without an explicit error handler, unlike the other
		// requests in this class.
		CommunicateServer(request, (ServerResponse _response) =>
		{
			var purchaseRemainingPaidCoinResponse = _response as PurchaseRemainingPaidCoinResponse;
			RemainingCoinView remainingCoinView = PresentModalView<RemainingCoinView>(
				RemainingCoinView.Prefab,
				LayerDefine.LayerDepth.ModalLayerL1,
				false,
				true);
			remainingCoinView.SetRemainingPaidCoin(purchaseRemainingPaidCoinResponse.RemainingPaidCoin);
		});
	}

	// 重要事項タップ
	public void OnClickImportantThing()
	{
		CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
		AppBrowser.ShowBrowserView(AppLocalization.Dictionary.URLBusinessInfo, AppLocalization.Dictionary.ShopImportantMessage);
	}

	// 購入ボタンタップ
	private void OnClickPurchase(Coin coin)
	{
		string productId = coin.Identifier;
		string accountId = PrefUtil.GetString(PrefUtil.PrefKey.AccountPrefKey);

		// 寸劇ローディング(呼び出し元で消す)
		SingletonGameObject<Loading>.SharedInstance.Show();

		LogUtil.DebugLog("iOS or Android: OnClickPurchase");
		// Each of the three callbacks hides the loading view shown just above: success, error and
		// deferred.
		SingletonGameObject<PurchaseManager>.SharedInstance.Init();
		bool created = SingletonGameObject<PurchaseManager>.SharedInstance.Purchase(productId, accountId, (string _stringApied) =>
		{
			// ローディング消失
			SingletonGameObject<Loading>.SharedInstance.Hide();

			// ユーザPrefsにBillingData格納
			IDictionary dict = MiniJSON.Json.Deserialize(_stringApied) as IDictionary;
			PrefUtil.SetValue(PrefsKeys.ProductId, dict["sku"].ToString());
			PrefUtil.SetValue(PrefsKeys.OrderId, dict["orderId"].ToString());
			PrefUtil.SetValue(PrefsKeys.PurchaseTime, dict["purchaseTime"].ToString());
			PrefUtil.SetValue(PrefsKeys.PurchaseToken, dict["purchaseToken"].ToString());
			// Backslashes are stripped before storage. On a retry SendPurchaseFinish strips them
			// again, which changes nothing.
			PrefUtil.SetValue(PrefsKeys.SignedData, dict["originalJson"].ToString().Replace("\\", string.Empty));
			PrefUtil.SetValue(PrefsKeys.Signature, dict["signature"].ToString());

			// サーバ通信ルーチン
			var actionChainManager = ActionChainManager.Create(gameObject);
			actionChainManager.Add((Action _completion) =>
			{
				SendPurchaseFinish(dict, false, _completion);
			});
			actionChainManager.Add((Action _completion) =>
			{
				// Runs even when SendPurchaseFinish fails, because its error handler calls
				// completion after the dialog. The list is always refetched with forceRequest
				// true.
				LoadSalableCoins(_completion, true);
			});
			actionChainManager.Execute();
		}, (string _stringReturnedErrored) =>
		{
			// ローディング消失
			SingletonGameObject<Loading>.SharedInstance.Hide();

			if (_stringReturnedErrored != null)
			{
				IDictionary dict = MiniJSON.Json.Deserialize(_stringReturnedErrored) as IDictionary;
				// The cast is to long because MiniJSON returns JSON integers as long. The
				// comparison with the int constant -1005 still works through widening.
				long code = (long)dict["response"];

				// Both branches only log, so a failed purchase shows no dialog.
				if (code == IABHELPER_USER_CANCELLED)
				{
					// ユーザーキャンセル時はダイアログ表示しない
					LogUtil.DebugLog("user cancel.");
				}
				else
				{
					LogUtil.DebugLog("user error.");
				}
			}
			else
			{
				LogUtil.DebugLog("unknown error.");
			}
		}, (string _stringReturnedDeferred) =>
		{
			// ローディング消失
			SingletonGameObject<Loading>.SharedInstance.Hide();

			// 購入が保留されていた場合
			string title = AppLocalization.Dictionary.ShopPurchaseDefferTitle;
			// A deferred purchase only shows a message. Nothing is written to prefs, so no retry
			// is queued.
			ShowDialogView(AppLocalization.Dictionary.ShopPurchaseDefferMessage, title, null, null, true, false, false);
		});
	}

	// 購入完了送信
	private void SendPurchaseFinish(IDictionary dictionary, bool isRetry, Action completion)
	{
		// Maps the billing callback's key names (sku, originalJson) to the request's names
		// (productId, signedData).
		var dict = new Dictionary<string, object>();
		dict["productId"] = dictionary["sku"];
		dict["orderId"] = dictionary["orderId"];
		dict["purchaseTime"] = dictionary["purchaseTime"];
		dict["purchaseToken"] = dictionary["purchaseToken"];
		dict["signedData"] = dictionary["originalJson"].ToString().Replace("\\", string.Empty);
		dict["signature"] = dictionary["signature"];
		if(isRetry)
		{
			dict["retry"] = true;
		}

		// Unlike SetupErrorHandler, these failure paths call completion after the dialog, so the
		// calling chain continues. The saved pref data stays in place for a retry.
		AppErrorHandler errorHandler = new AppErrorHandler(this);
		errorHandler.OnFailure = (AppStatus.Code _code) =>
		{
			string title = AppLocalization.Dictionary.Info;
			ShowDialogView(errorHandler.Status.Message, title, () => {
				completion();
			}, null, true, false, false);
		};
		errorHandler.OnNetworkError = (AppStatus.Code _code) =>
		{
			ShowDialogView(AppLocalization.Dictionary.ShopPurchaseNetworkErrorMessage, null, () => {
				completion();
			}, null, true, false, false);
		};

		var finishRequest = new PurchaseFinishRequest(dict);
		CommunicateServer(finishRequest, Loading.LoadingViewType.Normal, (ServerResponse _response) =>
		{
			PurchaseFinishResponse purchaseFinishResponse = _response as PurchaseFinishResponse;
			Coin boughtCoin = purchaseFinishResponse.Coin;

			//解析タグ送信
			SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Mini);
			FoxPlugin.sendEventPurchase(
				"In-App Purchase",
				null,
				null,
				dictionary["orderId"].ToString(),
				boughtCoin.Identifier,
				boughtCoin.FullName,
				boughtCoin.Price,
				1,
				"JPY");
			FoxPlugin.addParameter("_sku", boughtCoin.Identifier);
			FoxPlugin.addParameter("_price", boughtCoin.Price.ToString());
			FoxPlugin.sendLtv(4849, Service<UserService>.SharedInstance.User.Id);

			// Saved billing data is cleared only after a successful server response, which ends
			// the retry in onAppear for this purchase.
			PrefUtil.DeleteKey(PrefsKeys.ProductId);
			PrefUtil.DeleteKey(PrefsKeys.OrderId);
			PrefUtil.DeleteKey(PrefsKeys.PurchaseTime);
			PrefUtil.DeleteKey(PrefsKeys.PurchaseToken);
			PrefUtil.DeleteKey(PrefsKeys.SignedData);
			PrefUtil.DeleteKey(PrefsKeys.Signature);

			SingletonGameObject<Loading>.SharedInstance.Hide();
			// Completion waits until the user closes the server's result message.
			ShowDialogView(purchaseFinishResponse.AppMessage, null, () => {
				completion();
			}, null, true, false, false);
		}, errorHandler);
	}
}
