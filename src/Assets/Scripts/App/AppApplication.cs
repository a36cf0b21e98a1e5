/*
 * Acts as the app's top-level MonoBehaviour. Awake wires the user-received handlers, back-key
 * rules, audio and Live2D, and Start applies settings, resets the environment and loads the
 * platform ID. The SwitchController and AddController overloads all funnel into three core
 * methods. Each of these shows the loading view, asks PrefabControllerActivator to replace or add
 * a controller, and hides the loading view on success or after error handling.
 * InitializeAppEnvironment tears down and rebuilds global state and views; Redirect and
 * RelaunchApplication run it before switching, and OnApplicationPause relaunches when a pause
 * outlasted ApplicationTimeoutInterval. Static fields hold the global views and the cached UIRoot,
 * shared by every static call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;
using System.IO;


public class AppApplication : MonoBehaviour
{
	/// <summary>
	/// Seconds a pause may last before resuming relaunches the app; with 600, a pause longer than
	/// ten minutes triggers RelaunchApplication.
	/// </summary>
	public static readonly float ApplicationTimeoutIntervalDefault = 600.0f;
	/// <summary>
	/// Static and writable; OnApplicationPause reads it anew on every resume, so a change takes
	/// effect at the next resume.
	/// </summary>
	public static float ApplicationTimeoutInterval   = ApplicationTimeoutIntervalDefault;
	public static bool InReview = false;

	/// <summary>
	/// Global views created by AddGlobalViews on each environment reset; after
	/// RemoveAllViewsOnRootGameObject destroys the old objects these fields are overwritten with
	/// new instances rather than reused.
	/// </summary>
	private static TouchEffector touchEffector;
	private static HorizontalScreenMaskView horizontalMaskView;
	private static VerticalScreenMaskView verticalMaskView;

	/// <summary>
	/// Wall-clock time of the last pause, null while running; a resume with no recorded pause skips
	/// the timeout check entirely.
	/// </summary>
	private DateTime? timeAppPause    = null;
	/// <summary>
	/// Seconds accumulated since the last aspect check in Update; reset to zero once it reaches one
	/// second.
	/// </summary>
	private float intervalTime = 0.0f;

	/// <summary>
	/// 表現層の処理開始時のセットアップ
	/// UnityのAwakeに相当
	/// </summary>
	private void Awake()
	{
		// Besides setting the release stage, this subscribes AppBugsnag to controller-replace and
		// user-received events, alongside the two user handlers added below.
		AppBugsnag.Initialize();
		// AddMissingComponent adds AppConfigLoader only when the object lacks one, so language,
		// timezone and cache defaults are set without stacking loaders.
		NGUITools.AddMissingComponent<AppConfigLoader>(this.gameObject);

		// Both subscriptions are additive; on each user fetch this component applies locale,
		// timezone and tutorial state, and LocalPushConductor receives the same user.
		Service<UserService>.SharedInstance.OnReceiveUser += this.OnReceiveUser;
		Service<UserService>.SharedInstance.OnReceiveUser += LocalPushConductor.OnReceiveUser;

		InitializeBackKeyService();
		InitializeAudio();
		InitializeLive2DService();
	}

	/// <summary>
	/// 表現層の処理開始時のセットアップ
	/// </summary>
	private void Start()
	{
		// Order matters: the settings subscription and first apply come first, then the full
		// environment reset that creates the global views, then the platform ID load.
		InitializeAppSettings();
		InitializeAppEnvironment();
		LoadALogData();
	}

	private static UIRoot _uiRoot;
	public static UIRoot AppUIRoot
	{
		get
		{
			// Looks up UIRoot on the root game object once and caches it; a null result is stored
			// as null, so later calls retry the lookup until it succeeds.
			return _uiRoot ?? (_uiRoot = SingletonGameObject<GKApplication>.SharedInstance.RootGameObject.GetComponent<UIRoot>());
		}
	}

	public static AppPrefabController RootController
	{
		get
		{
			// Cast with 'as', so this yields null when the activator's current root is not an
			// AppPrefabController.
			return SingletonGameObject<PrefabControllerActivator>.SharedInstance.CurrentRootController as AppPrefabController;
		}
	}

	/// <summary>
	/// UnityのUpdate
	/// </summary>
	private void Update()
	{
		// Throttles AdjustUIRootSize to about once per second; at 60 fps roughly 60 frames pass
		// before intervalTime reaches 1.0 and is reset.
		intervalTime += Time.deltaTime;
		if( intervalTime >= 1.0f )
		{
			AdjustUIRootSize() ;
			intervalTime = 0.0f ;
		}
	}

	private void OnApplicationPause(bool pause)
	{
		// On pause only the time is recorded; all work happens on resume.
		if( pause )
		{
			timeAppPause = DateTime.Now;
		}
		else
		{
			// Resume steps: clear delivered notifications, re-fit the UI to a possibly changed
			// screen, and reload the platform ID, which returns early once it is set.
			PushUtil.ClearAllReceivedNotifications();
			AdjustUIRootSize();
			LoadALogData();
			if (timeAppPause != null)
			{
				// メインアプリ一時停止状態からの解除
				TimeSpan timeSpan = DateTime.Now - timeAppPause.Value;
				// The test is strict: a 601 s pause exceeds the 600 s default and relaunches,
				// while exactly 600 s does not and falls through to the deep-link attempt.
				if( timeSpan.TotalSeconds > AppApplication.ApplicationTimeoutInterval )
				{
					// タイムアウトが設定されている場合でタイムアウトしてたらアプリケーションをリロードさせる
					RelaunchApplication();
				}
				else
				{
					// Short pause: hands the current root controller to DeepLinker to try a
					// URL-scheme controller switch.
					DeepLinker.TrySwitchControllerByUrlScheme(RootController, null);
				}
				// Cleared so the next resume measures from a fresh pause.
				timeAppPause = null;
			}
		}
	}

	private static void InitializeAppSettings()
	{
		// Subscribes for future changes, then applies a freshly constructed AppSetting once so
		// volumes, orientation and frame rate are set at start.
		AppSetting.OnChange += OnChangeAppSetting;
		OnChangeAppSetting(new AppSetting());
	}

	private static void InitializeAudio()
	{
		// Stops any audio still playing when this component awakes.
		Service<AudioPlayService>.SharedInstance.StopAll();
	}

	private static void InitializeBackKeyService()
	{
		// Loading表示の間はBackキーの動きを抑制する
		SingletonGameObject<Loading>.SharedInstance.OnShow = ()=> { Service<BackKeyService>.SharedInstance.IsSuspendedForLoading = true; };
		// OnShow and OnHide are assigned, not added, so they replace earlier handlers; together
		// they keep the back key suspended while Loading is shown.
		SingletonGameObject<Loading>.SharedInstance.OnHide = ()=> { Service<BackKeyService>.SharedInstance.IsSuspendedForLoading = false; };
		// 戻る動作がスタックされていない状態のBack動作
		Service<BackKeyService>.SharedInstance.OnExecuteEmptyActionStack = () =>
			{
				// Reached only when the back-key action stack is empty; the root controller's type
				// name is compared, and for any other controller this handler does nothing.
				string controllerName = RootController.GetType().Name;
				if (controllerName.Equals(typeof(TitleController).Name) ||
					controllerName.Equals(typeof(MyPageController).Name) ||
					controllerName.Equals(typeof(MapController).Name))
				{
					// 表示中のControllerがタイトルかマイページかマップならアプリ終了確認ダイアログを表示する
					RootController.ShowDialogView(AppLocalization.Dictionary.AppExitConfirmMessage, null, () =>
						{
							Application.Quit();
						}, null, true, true, false);
				}
			};
	}

	private static void InitializeLive2DService()
	{
		Live2DService.Init();
	}

	private void OnReceiveUser(User user)
	{
		// Each field is applied only when present, so a user without locale or timezone keeps
		// whatever was set before, initially AppConfigLoader's defaults.
		if (user.Locale != null)
		{
			LanguageSettings.Language = LanguageSettings.GetLanguage(user.Locale);
		}
		if (user.Timezone != null)
		{
			TimezoneSettings.Timezone = TimezoneSettings.GetTimezone(user.Timezone);
		}
		// The tutorial service is initialized only for users who have not finished it.
		if (!user.IsFinishTutorial)
		{
			Service<TutorialService>.SharedInstance.Initialize(user);
		}
	}

	private static void AdjustUIRootSize()
	{
		// Does nothing while no UIRoot can be found.
		if (AppUIRoot == null) return;

		//指定アスペクト比を設定
		float currentAspectRate = (float)Screen.width / (float)Screen.height;

		// 1920x1080 gives 1.78, at or above 1.5, so height is fitted; 1080x1920 gives 0.56, so
		// width is fitted; exactly 3:2 counts as wide.
		if (currentAspectRate >= (3.0f / 2.0f) )
		{
			// 画面比率が3:2以上の横長の場合は高さに合わせる
			AppUIRoot.fitHeight = true;
			AppUIRoot.fitWidth = false;
		}
		else
		{
			// それ以外は横幅に合わせる
			AppUIRoot.fitHeight = false;
			AppUIRoot.fitWidth = true;
		}
	}

	/// <summary>
	/// スクリーンマスクヴィューの表示・非表示
	/// </summary>
	public static void MaskScreen(bool value)
	{
		// Toggles only the vertical mask view, the static field that AddGlobalViews sets.
		UIUtil.TrySetActive(verticalMaskView, value);
	}

	private static void OnChangeAppSetting(AppSetting appSetting)
	{
		// Pushes every field the method reads: three volume layers, orientation and target frame
		// rate; runs at start and on each AppSetting.OnChange.
		Service<AudioPlayService>.SharedInstance.ChangeVolume(AudioPlayService.AudioLayerType.BGM, appSetting.BgmVolume);
		Service<AudioPlayService>.SharedInstance.ChangeVolume(AudioPlayService.AudioLayerType.SE, appSetting.SEVolume);
		Service<AudioPlayService>.SharedInstance.ChangeVolume(AudioPlayService.AudioLayerType.Voice, appSetting.VoiceVolume);
		Screen.orientation = appSetting.ScreenOrientation;
		Application.targetFrameRate = appSetting.FrameRate;
	}
		
	private void LoadALogData()
	{
		Service<UserNativeSettingService>.SharedInstance.LoadPlatformID();		
	}
		
	// 切り替えで処理
	private static void InitializeAppEnvironment()
	{
		// 遷移前に通知を削除しておく
		PushUtil.ClearAllReceivedNotifications();
		// サーバー接続情報を初期化,設定変更内容を反映する
		ServerConnection.Initialize();

		// PrefabControllerActivatorのキャンセル
		SingletonGameObject<PrefabControllerActivator>.SharedInstance.Cancel();
		// ローディング画面のキャンセル
		SingletonGameObject<Loading>.SharedInstance.Initialize();
		// 戻る動作スタックのクリア
		Service<BackKeyService>.SharedInstance.ClearControllerType();
		// 戻る動作の無効化を解除
		Service<BackKeyService>.SharedInstance.IsSuspended = false;

		//ファウコンサービスを初期化（Controller移動時に再しない）
		Service<AppFoxService>.SharedInstance.Initialize();

		// チュートリアルサービスの後始末
		if (SingletonGameObject<TutorialService>.IsExists)
		{
			// Guarded by IsExists so SharedInstance is touched only when the tutorial service
			// object is already present.
			Service<TutorialService>.SharedInstance.Clear();
		}
		// ループしているSEを止める
		Service<AudioPlayService>.SharedInstance.StopLoop(AudioPlayService.AudioLayerType.SE);
		// Controller以外のView(PrefabからCreateしたGameObject)を削除
		RemoveAllViewsOnRootGameObject();
		// グローバルに扱うViewをCreateしておく
		AddGlobalViews();
		// MaskScreenの表示/非表示設定
		MaskScreen(false);
		// UI表示位置調整
		AdjustUIRootSize();

	}

	/// <summary>
	/// Root直下のControllerのGameObject以外を全削除
	/// </summary>
	private static void RemoveAllViewsOnRootGameObject()
	{
		// Destroys every root child without a Controller component; Unity defers Destroy to the
		// end of the frame, and the global views are added after this loop, so they survive.
		foreach (Transform child in SingletonGameObject<GKApplication>.SharedInstance.RootGameObject.transform)
		{
			if (child.gameObject.GetComponent<Controller>() == null)
			{
				GameObject.Destroy(child.gameObject);
			}
		}
	}

	/// <summary>
	/// グローバルに扱うViewをCreateしておく
	/// </summary>
	private static void AddGlobalViews()
	{
		// タッチエフェクター
		touchEffector = GameObjectUtil.CreateGameObject(TouchEffector.Prefab, SingletonGameObject<GKApplication>.SharedInstance.RootGameObject).GetComponent<TouchEffector>();

		// 縦向き時、画面外マスク
		verticalMaskView = AddViewOnRootGameObject<VerticalScreenMaskView>(VerticalScreenMaskView.Prefab, LayerDefine.LayerDepth.ScreenMaskLayer);

		// 2340x1080 gives 2.17, above 16:9 (1.78), so the horizontal mask is created and shown;
		// 1920x1080 is exactly 16:9 and creates none, leaving horizontalMaskView as it was.
		float currentAspectRate = (float)Screen.width / (float)Screen.height;
		// アスペクト比が16:9より横長な場合は、表示エリア外マスク(共通)を生成する
		if (currentAspectRate > (16.0f / 9.0f))
		{
			horizontalMaskView = AddViewOnRootGameObject<HorizontalScreenMaskView>(HorizontalScreenMaskView.Prefab, LayerDefine.LayerDepth.ScreenMaskLayer);
			UIUtil.TrySetActive(horizontalMaskView, true);
		}

		// The memory info overlay is added only in debug builds and is not kept in a field.
		if(Debug.isDebugBuild)
		{
			AddViewOnRootGameObject<MemoryInfoView>(MemoryInfoView.Prefab, LayerDefine.LayerDepth.ModalLayerL9);
		}
	}

	public static void SetActiveTouchEffector(bool isActive)
	{
		// No-op until AddGlobalViews has created the touch effector.
		if (touchEffector != null)
		{
			touchEffector.SetActive(isActive);
		}
	}

	/// <summary>
	/// RootGameObject上にViewをAddする
	/// </summary>
	/// <param name="prefab"></param>
	/// <param name="depth"></param>
	public static T AddViewOnRootGameObject<T>(GameObject prefab, LayerDefine.LayerDepth depth) where T : UILayerView
	{
		return PresentViewOnRootGameObject<T>(prefab, depth);
	}

	public static T PresentModalViewOnRootGameObject<T>(GameObject prefab, LayerDefine.LayerDepth depth) where T : UILayerView
	{
		return PresentViewOnRootGameObject<T>(prefab, depth, true);
	}

	/// <summary>
	/// All view helpers end here: creates the view under the root object at the given integer depth
	/// with the modal flag, then calls Show before returning it.
	/// </summary>
	public static T PresentViewOnRootGameObject<T>(GameObject prefab, LayerDefine.LayerDepth depth, bool isModal = false) where T : UILayerView
	{
		T view = GKUILayerUI.Create<T>(SingletonGameObject<GKApplication>.SharedInstance.RootGameObject, prefab, (int)depth, isModal);
		view.Show();
		return view;
	}

	/// <summary>
	/// Controllerのスイッチメソッド
	/// </summary>
	/// <param name="controllerType">次のControllerのタイプ</param>
	/// <param name="controllerParameter">次のControllerに渡すパラメーター</param>
	/// <param name="completion">スイッチ完了後のアクション(nullable)</param>
	/// <param name="isRetryOnNetworkError">トラブルシューティング後、Controllerを再接続するかどうか</param>
	/// <param name="loadingViewTye">ローディング画面の種類</param>
	public static void SwitchController(Type                            controllerType,
	                                    ControllerParameter             controllerParameter,
	                                    Action<IController>             completion,
	                                    bool                            isRetryOnNetworkError,
	                                    Loading.LoadingViewType         loadingViewTye)
	{
		// ロード中マスクの表示
		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewTye);

		// Both callbacks hide the loading view, after completion or after error handling, so
		// completion runs while loading is still shown.
		SingletonGameObject<PrefabControllerActivator>.SharedInstance.Replace(controllerType, controllerParameter,
			(status, _controller) =>
			{
				if (completion != null)
				{
					completion(_controller);
				}
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			},
			(status, _controller) =>
			{
				// The handler targets the root controller as it is when the error arrives.
				AppErrorHandler handler = new AppErrorHandler(RootController);
				if (isRetryOnNetworkError)
				{
					// Retry re-enters this same overload with the original arguments, so a
					// repeated failure shows the dialog again for as long as the user retries.
					Action retryAction = () =>
						{
							SwitchController(controllerType, controllerParameter, completion, isRetryOnNetworkError, loadingViewTye);
						};
					// Only network errors get the retry dialog; other statuses are left to
					// AppErrorHandler.Handle.
					handler.OnNetworkError = _appStatusCode =>
						{
							RootController.ShowDialogView(AppErrorHandler.GetErrorMessage(_appStatusCode), okCompleted: retryAction);
						};
				}
				handler.Handle(status);
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			}
		);
	}

	public static void SwitchController(Type                    controllerType,
										ControllerParameter     controllerParameter,
										Action<IController>     completion,
										Action onNetworkErrorBeforeDialog,
										Action onNetworkErrorAfterDialog,
										Action<ServerResponse> onAppErrorBeforeDialog,
										Action<ServerResponse> onAppErrorAfterDialog,
										Loading.LoadingViewType loadingViewType)
	{
		// ロード中マスクの表示
		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewType);

		SingletonGameObject<PrefabControllerActivator>.SharedInstance.Replace(controllerType, controllerParameter,
			(status, _controller) =>
			{
				if (completion != null)
				{
					completion(_controller);
				}
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			},
			(status, _controller) =>
			{
				// Error handling is delegated to the four caller hooks; the generic overload below
				// passes null for both before-dialog hooks.
				SimpleErrorHandler handler = new SimpleErrorHandler(RootController,
					onNetworkErrorBeforeDialog,
					onNetworkErrorAfterDialog,
					onAppErrorBeforeDialog,
					onAppErrorAfterDialog);

				handler.Handle(status);
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			}
		);
	}

	public static void SwitchController(Type                            controllerType,
										ControllerParameter             controllerParameter,
	                                    bool                            isRetryOnNetworkError,
	                                    Loading.LoadingViewType         loadingViewTye)
	{
		// Forwards with no completion callback.
		SwitchController(controllerType,
		                 controllerParameter, 
		                 null, 
		                 isRetryOnNetworkError, 
		                 loadingViewTye);
	}

	/// <summary>
	/// Controllerスイッチメソッドのやりやすい版
	/// </summary>
	/// <param name="controllerName">Type.GetType(controllerName)でとれるもの</param>
	/// <param name="controllerParameter">パラメーター</param>
	public static void SwitchController(string controllerName, ControllerParameter controllerParameter, bool isRetryOnNetworkError)
	{
		// Type.GetType must resolve the name; an unresolved name yields null, which is passed on
		// as the controller type.
		SwitchController(Type.GetType(controllerName), controllerParameter, isRetryOnNetworkError, Loading.LoadingViewType.Normal);
	}

	public static void SwitchController(string controllerName, ControllerParameter controllerParameter)
	{
		SwitchController(Type.GetType(controllerName), controllerParameter, false, Loading.LoadingViewType.Normal);
	}

	/// <summary>
	/// Controllerスイッチメソッドのやりやすい版
	/// </summary>
	/// <param name="controllerName">Type.GetType(controllerName)でとれるもの</param>
	public static void SwitchController(string controllerName)
	{
		SwitchController(Type.GetType(controllerName), null, false, Loading.LoadingViewType.Normal);
	}

	public static void SwitchController<T>(ControllerParameter  controllerParameter,
										   Action<IController>  onSuccess,
										   Action               customOnNetworkError,
										   Action<ServerResponse>  customOnAppError,
	                                	   Loading.LoadingViewType loadingViewTye) where T : IController
	{
		// Maps the custom handlers to the after-dialog hooks only.
		SwitchController(typeof(T),
						 controllerParameter,
						 onSuccess,
						null,
						customOnNetworkError,
						null,
						customOnAppError,
                    	 loadingViewTye);
	}

	public static void SwitchController<T>(ControllerParameter  controllerParameter,
										   Action<IController>  onSuccess,
										   bool                 isRetryOnNetworkError,
	                                	   Loading.LoadingViewType loadingViewTye) where T : IController
	{
		SwitchController(typeof(T),
						 controllerParameter, 
						 onSuccess, 
						 isRetryOnNetworkError, 
	                     loadingViewTye);
	}

	public static void SwitchController<T>(ControllerParameter  controllerParameter,
										   bool                 isRetryOnNetworkError,
	                                	   Loading.LoadingViewType loadingViewTye) where T : IController
	{
		SwitchController(typeof(T),
						 controllerParameter, 
						 isRetryOnNetworkError, 
	                     loadingViewTye);
	}

	public static void SwitchController<T>(ControllerParameter  controllerParameter,
										   bool                 isRetryOnNetworkError) where T : IController
	{
		SwitchController(typeof(T),
						 controllerParameter,
						 isRetryOnNetworkError,
                     	Loading.LoadingViewType.Normal);
	}

	public static void SwitchController<T>(ControllerParameter controllerParameter) where T : IController
	{
		SwitchController(typeof(T),
		                 controllerParameter,
		                 false,
                    	Loading.LoadingViewType.Normal);
	}

	public static void SwitchController<T>(bool isRetryOnNetworkError) where T : IController
	{
		SwitchController(typeof(T), null, isRetryOnNetworkError, Loading.LoadingViewType.Normal);
	}

	public static void SwitchController<T>() where T : IController
	{
		SwitchController(typeof(T), null, false, Loading.LoadingViewType.Normal);
	}

	public static void SwitchController<T>(Loading.LoadingViewType loadingViewTye) where T : IController
	{
		SwitchController(typeof(T), null, false, loadingViewTye);
	}

	/// <summary>
	/// 追加読み込みで切り替える版
	/// </summary>
	/// <param name="isAdditiveLoad">今の画面を見せたまま次のControllerを読み込み、現れたところで入れ替える(ロード中の画面を出さない)</param>
	public static void SwitchController<T>(ControllerParameter controllerParameter, Action<IController> completion = null, bool isAdditiveLoad = false) where T : IController
	{
		// Additive load uses LoadingViewType.None so no loading screen covers the current one;
		// otherwise Normal is used.
		SwitchController(typeof(T), controllerParameter, completion, false, isAdditiveLoad ? Loading.LoadingViewType.None : Loading.LoadingViewType.Normal);
	}

	/// <param name="isTransition">遷移の履歴に残す: 次の画面からバックキーで今の画面へ戻る</param>
	public static void SwitchController<T>(ControllerParameter controllerParameter, Loading.LoadingViewType loadingType, bool isTransition) where T : IController
	{
		SwitchController(typeof(T), AddReturnActionOnTransition(controllerParameter, isTransition), false, loadingType);
	}

	/// <summary>
	/// With isTransition, makes sure a parameter exists and copies in the back-key action built by
	/// the current root controller; otherwise the parameter is returned untouched, possibly null.
	/// </summary>
	private static ControllerParameter AddReturnActionOnTransition(ControllerParameter controllerParameter, bool isTransition)
	{
		if (isTransition)
		{
			controllerParameter = controllerParameter ?? new ControllerParameter();
			controllerParameter.BackKeyAction = RootController.CreateControllerParameterAddedReturnAction().BackKeyAction;
		}
		return controllerParameter;
	}

	/// <summary>
	/// サブコントローラーを再生する
	/// </summary>
	/// <param name="controllerType">GetType</param>
	/// <param name="controllerParameter">パラメータ</param>
	/// <param name="completion">終了後のコールバック</param>
	/// <param name="isRetryOnNetworkError">ネットワークエラー時にリトライのアクションを含めるか</param>
	/// <param name="loadingViewTye">ローディング画面の種類</param>
	public static void AddController(
		Type                            controllerType,
		ControllerParameter             controllerParameter,
		Action<IController>             completion,
		bool                            isRetryOnNetworkError,
		Loading.LoadingViewType         loadingViewTye)
	{
		// ロード中マスクの表示
		SingletonGameObject<Loading>.SharedInstance.Show(loadingViewTye);

		// 任意で付与するKey
		if (controllerParameter == null)
		{
			// A null parameter is replaced so the key below can be added.
			controllerParameter = new ControllerParameter();
		}
		// Defaults IsKeepStoppedAudioAssets to true but keeps a caller's explicit value; this
		// mutates the caller's parameter object.
		if (controllerParameter.ContainsKey(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets) == false)
		{
			controllerParameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
		}

		// Uses AddSub rather than Replace; the success and error callbacks mirror
		// SwitchController's.
		SingletonGameObject<PrefabControllerActivator>.SharedInstance.AddSub(controllerType, controllerParameter,
			(status, _controller) =>
			{
				if (completion != null)
				{
					completion(_controller);
				}
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			},
			(status, _controller) =>
			{
				AppErrorHandler handler = new AppErrorHandler(RootController);
				if (isRetryOnNetworkError)
				{
					Action retryAction = () =>
						{
							// Retry reuses the already-augmented parameter, so the key is present
							// and the ContainsKey check skips adding it again.
							AddController(controllerType, controllerParameter, completion, isRetryOnNetworkError, loadingViewTye);
						};
					handler.OnNetworkError = _appStatusCode =>
						{
							RootController.ShowDialogView(AppErrorHandler.GetErrorMessage(_appStatusCode), okCompleted: retryAction);
						};
				}
				handler.Handle(status);
				// ローディング画面を隠す
				SingletonGameObject<Loading>.SharedInstance.Hide();
			}
		);
	}
	public static void AddController(string controllerName, ControllerParameter controllerParameter, Action<IController> completion)
	{
		AddController(Type.GetType(controllerName), controllerParameter, completion, false, Loading.LoadingViewType.Normal);
	}
	public static void AddController(string controllerName, ControllerParameter controllerParameter, Action<IController> completion, bool isRetryOnNetworkError)
	{
		AddController(Type.GetType(controllerName), controllerParameter, completion, isRetryOnNetworkError, Loading.LoadingViewType.Normal);
	}

	public static void AddController<T>(ControllerParameter controllerParameter, Action<IController> completion, bool isRetryOnNetworkError, Loading.LoadingViewType loadingViewTye) where T : IController
	{
		AddController(typeof(T), controllerParameter, completion, isRetryOnNetworkError, loadingViewTye);
	}

	public static void AddController<T>(ControllerParameter controllerParameter, Action<IController> completion) where T : IController
	{
		AddController(typeof(T), controllerParameter, completion, false, Loading.LoadingViewType.Normal);
	}

	/// <param name="isTransition">遷移の履歴に残す: 追加したControllerからバックキーで今の画面へ戻る</param>
	public static void AddController<T>(ControllerParameter controllerParameter, Action<IController> completion, Loading.LoadingViewType loadingType, bool isTransition) where T : IController
	{
		AddController(typeof(T), AddReturnActionOnTransition(controllerParameter, isTransition), completion, false, loadingType);
	}

	/// <summary>
	/// rootGameObjectの子オブジェクトとして登録されたControllerを止める
	/// </summary>
	/// <param name="controller"></param>
	public static void RemoveController(IController controller)
	{
		// Delegates removal of the given controller to the activator.
		SingletonGameObject<PrefabControllerActivator>.SharedInstance.Remove(controller);
	}

	/// <summary>
	/// 登録されたControllerをすべてクリアして新しく設定されたControllerを挿入する
	/// RootControllerは上書き
	/// </summary>
	/// <param name="controllerName"></param>
	/// <param name="controllerParameter"></param>
	public static void Redirect(string controllerName, ControllerParameter controllerParameter)
	{
		// ローディング画面を出す(即時出力)
		SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.None);

		// 環境情報初期化
		InitializeAppEnvironment();

		// 対象Controller表示
		SwitchController(Type.GetType(controllerName), controllerParameter, false, Loading.LoadingViewType.Normal);
	}

	/// <summary>
	/// アプリケーションリロード
	/// </summary>
	public static void RelaunchApplication()
	{
		// アプリケーションをリロードさせる
		Service<AudioPlayService>.SharedInstance.StopAllImmediately();
		// Audio stops immediately and stopped assets are unloaded before both asset stores are
		// reinitialized; Redirect then resets the environment and switches to SplashController.
		SingletonInstance<AudioAssetStore>.SharedInstance.UnloadStoppedAudioAssets(true);
		SingletonInstance<AudioAssetStore>.SharedInstance.Initialize();
		Service<LocalAssetService>.SharedInstance.Initialize();

		// Splash->Title->MyPageの順に戻す動作と同様にする
		Redirect(typeof(SplashController).Name, null);
	}
}
