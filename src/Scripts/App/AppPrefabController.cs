/*
 * Base class for screen controllers. OnWillAppear stores the incoming parameter, sets the app
 * timeout, hides the screen and runs the local asset load before handing off to the subclass hook.
 * OnAppear then sets up the back key, plays BGM, shows the root and calls onAppear. The class also
 * opens modal views and dialogs under the local root: it links them to the back-key service,
 * closes them on touch, and shares one gray focus overlay between them through a retain count.
 * Server calls show a loading indicator and send failures either to a transition status or to an
 * error handler.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;
using Uween;

public class AppPrefabController : PrefabController
{
    public static class ParameterKey
    {
        /// <summary>
        /// When this parameter is true, OnWillAppear keeps stopped audio assets instead of
        /// unloading them.
        /// </summary>
        public static readonly string IsKeepStoppedAudioAssets = "IsKeepStoppedAudioAssets";
    }

    /// <summary>
    /// Null by default, which makes PlayBGM do nothing; subclasses return an asset code to get
    /// music.
    /// </summary>
    protected virtual string BGMAssetCode
    {
        get { return null; }
    }

	/// <summary>
	/// Written into AppApplication.ApplicationTimeoutInterval every time this controller is about
	/// to appear.
	/// </summary>
	protected virtual float ControllerTimeoutInterval
	{
		get { return AppApplication.ApplicationTimeoutIntervalDefault; }
	}

    /// <summary>
    /// When false, Show masks the screen. When true, it skips the mask and stretches
    /// backgroundTexture by height.
    /// </summary>
    public virtual bool IsFullScreen { get { return false; } }

    /// <summary>
    /// The last non-null parameter given to OnWillAppear; a null argument keeps the previous one.
    /// OnAppear, CreateControllerParameterAddedReturnAction and ReloadController read it.
    /// </summary>
    private ControllerParameter controllerParameter;

    [SerializeField]
    [Header("optional field : default root is controller")]
    private GameObject localRootGameObject;
    /// <summary>
    /// One overlay shared by all focus presentations. The first creates it, and later ones raise
    /// its retain count.
    /// </summary>
    private FocusGrayView grayView;
    /// <summary>
    /// Keyed by prefab. A destroyed view compares equal to null in Unity, so its old entry is
    /// skipped and overwritten.
    /// </summary>
    private readonly Dictionary<GameObject, UILayerView> cachedViews = new Dictionary<GameObject, UILayerView>();

    [SerializeField]
    protected UITexture backgroundTexture;

	public override void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
        var keepAudio = false;

        if (controllerParameter != null)
        {
            keepAudio = controllerParameter.GetValue<bool>(ParameterKey.IsKeepStoppedAudioAssets);
        }

		// Set before the asset load, so the timeout is already in effect while this screen loads.
		AppApplication.ApplicationTimeoutInterval = ControllerTimeoutInterval;

		if (controllerParameter != null)
		{
			this.controllerParameter = controllerParameter;
		}

		// The root stays inactive until OnAppear calls Show.
		Hide();

        if (!keepAudio)
        {
            AudioAssetStore.SharedInstance.UnloadStoppedAudioAssets();
        }

		// The subclass hook runs only after the local asset load calls back. It gets the argument
		// as passed, which may be null, not the stored field.
		LocalAssetService.SharedInstance.StoreAndLoad(() => {
			onWillAppear(controllerParameter, (_transitionStatus) => {
				completion(_transitionStatus);
			});
		});
    }

	public override void OnAppear()
	{
		// 原則バックキーの実装はコード上では行わず、必ず prefab の紐付けによって行う
		BackKeyService.SharedInstance.ClearViewType();
        if (controllerParameter != null && controllerParameter.BackKeyAction != null)
        {
            BackKeyService.SharedInstance.AddControllerType(controllerParameter.BackKeyAction);
        }
		
        PlayBGM();
		Show();
		onAppear();
    }

    public virtual void PlayBGM()
    {
        if (!string.IsNullOrEmpty(BGMAssetCode))
        {
            CommonAudioPlayer.PlayBGM(BGMAssetCode);
        }
    }

	protected void Hide()
	{
		GetLocalRootGameObject().SetActive(false);
	}

	protected void Show()
	{
		GetLocalRootGameObject().SetActive(true);
		ApplyMaskViewOrFullScreenView();
    }

    protected void ApplyMaskViewOrFullScreenView()
    {
        // MaskScreen runs on every Show, so the mask is turned off again on a full-screen
        // controller.
        AppApplication.MaskScreen(!IsFullScreen);
        if (IsFullScreen && backgroundTexture != null)
        {
            var fullScreenExpander = backgroundTexture.gameObject.AddComponent<FullScreenExpander>();
            fullScreenExpander.Initialize(FullScreenExpander.FitType.Height);
        }
    }

	protected void ClearTransitionHistory()
	{
		// Clears the controller-type back-key entries, unlike OnAppear, which clears only
		// view-type entries.
		BackKeyService.SharedInstance.ClearControllerType();
	}

	/// <summary>
	/// OnWillAppear reports back to its caller only through completion, so overrides must call it.
	/// </summary>
	public virtual void onWillAppear(ControllerParameter controllerParameter, System.Action<IControllerTransitionStatus> completion)
	{
		completion(ControllerTransitionStatus.Completed);
	}

    public virtual void onAppear()
    {
    }

	/// <summary>
	/// Returns a new parameter holding only a BackKeyAction; callers add their own values to it.
	/// The action switches back to this controller with a copy of its current parameters merged
	/// with the extra ones, where extras win. Current {A:1,B:2} plus {B:3} gives {A:1,B:3}. The
	/// copy is taken now, so later changes do not reach it. With neither source, the switch gets
	/// null.
	/// </summary>
	public ControllerParameter CreateControllerParameterAddedReturnAction(ControllerParameter additionalParamsForThis = null)
	{
		var controllerParameter = new ControllerParameter();
		// The runtime subclass name is what the back action passes to SwitchController.
		var controllerName = GetType().Name;

		ControllerParameter parameterForThis = null;
		if (this.controllerParameter != null)
		{
			parameterForThis = new ControllerParameter();
			foreach (KeyValuePair<string, object> kvp in this.controllerParameter)
			{
				parameterForThis.Add(kvp.Key, kvp.Value);
			}
		}
		
		if (additionalParamsForThis != null)
		{
			if (parameterForThis == null)
			{
				parameterForThis = new ControllerParameter();
			}

			foreach (KeyValuePair<string, object> kvp in additionalParamsForThis)
			{
				parameterForThis[kvp.Key] = kvp.Value;
			}
		}

		controllerParameter.BackKeyAction = () =>
		{
			AppApplication.SwitchController(controllerName, parameterForThis, true);
		};

		return controllerParameter;
	}

    public T AddView<T>(GameObject prefab, LayerDefine.LayerDepth layerDepth) where T : UILayerView
    {
        // Created under the local root and shown right away, with no back-key or focus handling.
        var view = GKUILayerUI.Create<T>(GetLocalRootGameObject(), prefab, (int)layerDepth);
        view.Show();
        return view;
    }

    /// <summary>
    /// Casts to the enum, so any int passes through unchanged as the depth.
    /// </summary>
    public T AddView<T>(GameObject prefab, int layerDepth) where T : UILayerView { return AddView<T>(prefab, (LayerDefine.LayerDepth)layerDepth); }

	public T PresentModalView<T>(GameObject prefab) where T : UILayerView
	{
        // The short overloads default to ModalLayerL1, no back-key close and no focus overlay.
        return PresentModalView<T>(prefab, LayerDefine.LayerDepth.ModalLayerL1, false, false);
	}

    public T PresentModalView<T>(GameObject prefab, LayerDefine.LayerDepth layerDepth) where T : UILayerView
    {
        return PresentModalView<T>(prefab, layerDepth, false, false);
    }

	public T PresentModalView<T>(GameObject prefab, bool isBackKeyClose) where T : UILayerView
	{
        return PresentModalView<T>(prefab, LayerDefine.LayerDepth.ModalLayerL1, isBackKeyClose, false);
	}

    public T PresentModalView<T>(GameObject prefab, bool isBackKeyClose, bool isFocusPresentation) where T : UILayerView
    {
        return PresentModalView<T>(prefab, LayerDefine.LayerDepth.ModalLayerL1, isBackKeyClose, isFocusPresentation);
    }

    public T PresentModalView<T>(GameObject prefab, LayerDefine.LayerDepth layerDepth, bool isBackKeyClose) where T : UILayerView { return PresentModalView<T>(prefab, layerDepth, isBackKeyClose, false); }

    public T PresentModalView<T>(GameObject prefab, int layerDepth, bool isBackKeyClose, bool isFocusPresentation) where T : UILayerView { return PresentModalView<T>(prefab, (LayerDefine.LayerDepth)layerDepth, isBackKeyClose, isFocusPresentation); }

	public T PresentModalView<T>(GameObject prefab, LayerDefine.LayerDepth layerDepth, bool isBackKeyClose, bool isFocusPresentation) where T : UILayerView
	{
        // The extra true is the only difference from AddView's create call.
        var view = GKUILayerUI.Create<T>(GetLocalRootGameObject(), prefab, (int)layerDepth, true);
        view.Show();

		if (isBackKeyClose)
		{
			Action action = () =>
			{
				// The back key may fire after the view is already gone, so a destroyed view is not
				// closed again.
				if (view != null)
				{
					view.Close();
				}
			};
			// The action is removed when the view is destroyed. A view closed by other means does
			// not leave a back-key entry that would close nothing.
			BackKeyService.SharedInstance.AddViewType(action);

			view.OnDestroyDelegate += () =>
			{
                // Removal is skipped when the service instance is null.
                if (BackKeyService.SharedInstance != null)
                {
    				BackKeyService.SharedInstance.RemoveViewType(action);
                }
			};
		}

        if (isFocusPresentation)
        {
            // A destroyed overlay also compares equal to null here, so a new one is created.
            if (grayView == null)
            {
				grayView = AddView<FocusGrayView>(FocusGrayView.Prefab, LayerDefine.LayerDepth.FocusGrayLayer);
            }
            else
            {
                grayView.IncrementRetainCount();
            }

            // Each focused view gives back its share of the overlay when destroyed.
            view.OnDestroyDelegate += () =>
            {
                grayView.DecrementRetainCount();
            };
        }

		return view;
	}

	/// <summary>
	/// 表示のしかたを名前付きの引数で選ぶ版
	/// </summary>
	/// <param name="isNavigation">バックキー(ナビゲーションの戻る)で閉じる</param>
	/// <param name="useToBack">バックキーで閉じる</param>
	/// <param name="closeCanvasOnTouch">キャンバス(レイヤー)へのタッチで閉じる</param>
	/// <param name="isEnableTouchCloseButton">レイヤー全体を、タッチで閉じるボタンにする</param>
	/// <param name="disablableMask">Viewの周りのマスクへのタッチで閉じる</param>
	/// <param name="userTouchCollider">レイヤーがタッチを受け止め、下へ通さない</param>
	/// <param name="isStacking">表示中のレイヤーの上に積む</param>
	/// <param name="adjustDepth">Viewのパネルの深度をレイヤーの深度だけ上げる</param>
	/// <param name="useCache">同じprefabのViewが開いていれば、それを返す</param>
	/// <param name="reusable">同じprefabのViewが開いていれば、それを使い回す</param>
	/// <param name="isTween">トゥイーンの無いViewを拡大して見せ、縮小して閉じる</param>
	/// <param name="animation">トゥイーンの無いViewを拡大して見せ、縮小して閉じる</param>
	/// <param name="applyShake">現れるときに揺らす</param>
	public T PresentModalView<T>(GameObject prefab, LayerDefine.LayerDepth layerDepth = LayerDefine.LayerDepth.ModalLayerL1,
		bool isNavigation = false, bool useToBack = false, bool closeCanvasOnTouch = false, bool isEnableTouchCloseButton = false, bool disablableMask = false,
		bool userTouchCollider = true, bool isStacking = false, bool adjustDepth = false, bool useCache = false, bool reusable = false,
		bool isTween = false, bool animation = false, bool applyShake = false) where T : UILayerView
	{
		UILayerView cachedView;
		// With useCache or reusable, a live view from the same prefab is returned with none of the
		// options below applied again. If it is not a T, `as` yields null.
		if ((useCache || reusable) && cachedViews.TryGetValue(prefab, out cachedView) && cachedView != null)
		{
			return cachedView as T;
		}

		// isNavigation and useToBack both just enable back-key close, and no focus overlay is used
		// here.
		var view = PresentModalView<T>(prefab, layerDepth, isNavigation || useToBack, false);
		if (useCache || reusable)
		{
			cachedViews[prefab] = view;
		}
		// All three flags lead to the same handler: a click on the layer closes the view.
		if (closeCanvasOnTouch || isEnableTouchCloseButton || disablableMask)
		{
			CloseOnTouch(view);
		}
		if (!userTouchCollider)
		{
			// Removing the layer's collider stops it from catching touches, so they reach what
			// lies below.
			Destroy(view.Layer.GetComponent<BoxCollider>());
		}
		if (isStacking)
		{
			// Each other layer at or above the view's depth sets the view's depth to that layer's
			// depth plus one. An existing layer at 12 lifts a new one at 10 to 13.
			foreach (var layer in GetLocalRootGameObject().GetComponentsInChildren<GKUILayer>())
			{
				if (layer != view.Layer && layer.LayerDepth >= view.Layer.LayerDepth)
				{
					view.Layer.SetLayerDepth(layer.LayerDepth + 1);
				}
			}
		}
		if (adjustDepth)
		{
			// Includes inactive panels and raises each by the numeric value of layerDepth.
			foreach (var panel in view.GetComponentsInChildren<UIPanel>(true))
			{
				panel.depth += (int)layerDepth;
			}
		}
		var tweenView = view as TweenView;
		// Applies only to a TweenView with no tween type. It switches the type to Scale and scales
		// the view from 0.1 to 1.0 over 0.15 seconds.
		if ((isTween || animation) && tweenView != null && tweenView.TweenTypeValue == TweenView.TweenType.None)
		{
			tweenView.TweenTypeValue = TweenView.TweenType.Scale;
			TweenSXY.Add(view.gameObject, 0.15f, 1.0f).From(0.1f);
		}
		if (applyShake)
		{
			view.gameObject.AddComponent<ShakeOnceFunction>();
		}
		return view;
	}

	// レイヤー(キャンバス)へのタッチでViewを閉じる
	private static void CloseOnTouch(UILayerView view)
	{
		// Each call adds another click handler; none is removed.
		UIEventListener.Get(view.Layer.gameObject).onClick += _go => view.Close();
	}

	public DialogView ShowDialogView(string message, string title = null, System.Action okCompleted = null, System.Action cancelAction = null, bool playAlert = true, bool cancelable = false, bool isBackKeyClose = false)
	{
		var okAction = okCompleted;
		if (title == null)
		{
			// A null title becomes the localized confirm text; an empty string is kept.
			title = AppLocalization.Dictionary.Confirm;
		}

		if (okAction == null)
		{
			okAction = () => {};
		}

		// A cancelable dialog with no cancel callback gets a no-op, so it still has a cancel
		// action.
		if (cancelable && cancelAction == null)
		{
			cancelAction = () => {};
		}

		// Any cancel action forces back-key close, whatever the caller passed. For example,
		// cancelable true with isBackKeyClose false ends up closable by the back key.
		if (cancelAction != null)
		{
			isBackKeyClose = true;
		}

		// Dialogs always use the alert layer and the shared gray overlay.
		var dialogView = PresentModalView<DialogView>(DialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer, isBackKeyClose, true);
		dialogView.Initialize(title, message, okAction, cancelAction);

		if (playAlert)
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
		}

		return dialogView;
	}

	/// <summary>
	/// ボタンの要らない知らせなどに
	/// </summary>
	/// <param name="callback1">OKボタンの動作</param>
	/// <param name="callback2">キャンセルボタンの動作(nullならキャンセルボタン無し)</param>
	/// <param name="isCloseable">タッチで閉じる</param>
	/// <param name="canDefaultCloseable">いつもの閉じかた(バックキー)で閉じる</param>
	/// <param name="showButtons">ボタンを出す</param>
	/// <param name="buttonText1">OKボタンの文言(nullならそのまま)</param>
	public DialogView ShowDialogView(string message, System.Action callback1, System.Action callback2, bool isCloseable, bool canDefaultCloseable, bool showButtons, string buttonText1)
	{
		// callback2 becomes the cancel action, so a non-null callback2 enables back-key close even
		// when canDefaultCloseable is false.
		var dialogView = ShowDialogView(message, null, callback1, callback2, true, false, canDefaultCloseable);
		dialogView.SetButtons(showButtons, buttonText1);
		if (isCloseable)
		{
			CloseOnTouch(dialogView);
		}
		return dialogView;
	}

	/// <summary>
	/// 文言のキーを置き換え、出す文言を選ぶ版
	/// </summary>
	/// <param name="enableDialogMessage">ダイアログに本文を出す</param>
	/// <param name="enableBetweenMessage">画面の切り替えの間も出しておく(アプリのルートに置く)</param>
	/// <param name="enableOtherMessage">本文のほかの文言(タイトル)を出す</param>
	/// <param name="keyMapList">本文の中のキーを値に置き換える対応表の並び</param>
	public DialogView ShowDialogView(string message, string title, System.Action okCompleted, bool enableDialogMessage, bool enableBetweenMessage, bool enableOtherMessage, List<Dictionary<string, string>> keyMapList)
	{
		// Maps are applied in list order, so a later map can also replace text that an earlier one
		// inserted. "{n} items" with {"{n}":"3"} becomes "3 items".
		if (keyMapList != null)
		{
			foreach (var keyMap in keyMapList)
			{
				foreach (var pair in keyMap)
				{
					message = message.Replace(pair.Key, pair.Value);
				}
			}
		}

		// Uses the defaults: no cancel action, alert sound, back key closes only through the
		// cancel rule.
		var dialogView = ShowDialogView(message, title, okCompleted);
		dialogView.SetTextsShown(enableDialogMessage, enableOtherMessage);
		if (enableBetweenMessage)
		{
			// Moves the dialog's layer out of this controller's hierarchy to the application root.
			dialogView.Layer.transform.parent = SingletonGameObject<GKApplication>.SharedInstance.RootGameObject.transform;
		}
		return dialogView;
	}

	protected GameObject GetLocalRootGameObject()
	{
		if (localRootGameObject != null)
		{
			return localRootGameObject;
		}

		return gameObject;
	}

	// リトライ無し
	protected void CommunicateServerOnWillAppear(ServerRequest request, Action<ServerResponse> onSuccess, Action<IControllerTransitionStatus> switchCompletion)
	{
		// No loading view and no error handler. On failure the transition completes with the
		// server's status code and message. On success switchCompletion is not called here, so
		// onSuccess must complete the transition.
		ServerCommunicator.Load(request, (_response) => {
			if (_response.IsSuccess)
			{
				onSuccess(_response);
			}
			else
			{
				switchCompletion(new ControllerTransitionStatus((int)_response.AppStatusCode, _response.AppMessage));
			}
		});
	}

	// エラーハンドリングはプリセット
	public void CommunicateServer(ServerRequest request, Action<ServerResponse> onSuccess, bool isRetryOnNetworkError)
	{
		// The overloads without these arguments default to the normal loading view and no retry.
		CommunicateServer(request, Loading.LoadingViewType.Normal, onSuccess, isRetryOnNetworkError);
	}

	// リトライ無し、エラーハンドリングはプリセット
	public void CommunicateServer(ServerRequest request, Loading.LoadingViewType loadingViewType, Action<ServerResponse> onSuccess)
	{
		CommunicateServer(request, loadingViewType, onSuccess, false);
	}

	// リトライ無し、エラーハンドリングはプリセット
	public void CommunicateServer(ServerRequest request, Action<ServerResponse> onSuccess)
	{
		CommunicateServer(request, Loading.LoadingViewType.Normal, onSuccess, false);
	}

	// エラーハンドリングはプリセット
	public void CommunicateServer(ServerRequest request, Loading.LoadingViewType loadingViewType, Action<ServerResponse> onSuccess, bool isRetryOnNetworkError)
	{
		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewType);

		ServerCommunicator.Load(request, (_response) => {
			// The indicator is hidden before either branch runs, so callbacks may open their own
			// dialogs.
			SingletonGameObject<Loading>.SharedInstance.Hide();

			if (_response.IsSuccess)
			{
				onSuccess(_response);
			}
			else
			{
				// A new handler is made for each failure. Without retry, network errors are left
				// to its own OnNetworkError.
				var handler = new AppErrorHandler(this);

				if (isRetryOnNetworkError)
				{
					Action retryAction = () => {
						CommunicateServer(request, loadingViewType, onSuccess, isRetryOnNetworkError);
					};
					// The error dialog is given no cancel action, and its OK sends the same
					// request again with the same arguments.
					handler.OnNetworkError = (_appStatusCode) => {
						var message = AppErrorHandler.GetErrorMessage(_appStatusCode);
						var okAction = retryAction;
						ShowDialogView(message, null, okAction);
					};
				}

				handler.Handle(_response);
			}
		});
	}

	// 柔軟性を持ち、失敗時のみ処理を挟む
	public void CommunicateServer(ServerRequest request, Loading.LoadingViewType loadingViewType, Action<ServerResponse> onSuccess, Action customOnNetworkError, Action<ServerResponse> customOnAppError)
	{
		// The two callbacks are wrapped in a SimpleErrorHandler and sent down the handler path.
		var handler = new SimpleErrorHandler(this, customOnNetworkError, customOnAppError);
		CommunicateServer(request, loadingViewType, onSuccess, handler);
    }

	/// <summary>
	/// isLoading false maps to no loading view; a null handler is filled in on failure.
	/// </summary>
	public void CommunicateServer(ServerRequest request, Action<ServerResponse> onSuccess, AppErrorHandler errorHandler = null, bool isLoading = true) { CommunicateServer(request, isLoading ? Loading.LoadingViewType.Normal : Loading.LoadingViewType.None, onSuccess, errorHandler); }

	// 柔軟性あり
	public void CommunicateServer(ServerRequest request, Loading.LoadingViewType loadingViewType, Action<ServerResponse> onSuccess, AppErrorHandler errorHandler)
	{
		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewType);

		ServerCommunicator.Load(request, (_response) => {
			SingletonGameObject<Loading>.SharedInstance.Hide();

			if (_response.IsSuccess)
			{
				onSuccess(_response);
			}
			else
			{
				if (errorHandler == null)
				{
					// The default handler is built only on failure and then kept in the captured
					// parameter.
					errorHandler = new AppErrorHandler(this);
				}
				errorHandler.Handle(_response);
			}
		});
	}

	// 柔軟性あり
	public void CommunicateServer(ServerRequest request, Loading.LoadingViewType loadingViewType, Action<ServerResponse> onSuccess, AppErrorHandler errorHandler, IResponseValidator responseValidator)
	{
		// The validator path needs both objects. A validator given with a null handler is dropped.
		if (errorHandler == null || responseValidator == null)
		{
			CommunicateServer(request, loadingViewType, onSuccess, errorHandler);
			return;
		}

		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewType);

		ServerCommunicator.Load(request, (_response) => {
			SingletonGameObject<Loading>.SharedInstance.Hide();

			if (_response.IsSuccess)
			{
				onSuccess(_response);
			}
			else
			{
				errorHandler.Handle(_response);
			}
		}, responseValidator);
	}

    public void OnClickBack()
    {
        // A UI back button runs the same back-key stack as the hardware key.
        BackKeyService.SharedInstance.Execute();
    }

    public void SetBackgroundTexture(Texture2D texture)
    {
        // Does nothing when either the target or the texture is null.
        if (backgroundTexture != null && texture != null)
        {
            UIUtil.TrySetTexture(backgroundTexture, texture);
        }
    }

	public void ReloadController(){

		string className = GetType ().Name;
		// Switches to its own type with the stored parameter, passing true as the back action in
		// CreateControllerParameterAddedReturnAction does.
		AppApplication.SwitchController (className, controllerParameter, true);
	}
}
