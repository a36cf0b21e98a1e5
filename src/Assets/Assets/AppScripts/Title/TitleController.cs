/*
 * Runs the title screen: it sets up the background, then preloads asset data, then waits for a tap
 * to start the game. onWillAppear picks the background texture, opens a TitleView over it and
 * fills the version label. onAppear may re-authenticate a connected Game Center account first,
 * then calls StartPreloading. StartPreloading stores the preload data, updates or clears the title
 * asset pref keys, closes the loading view and arms the start tap. Errors go through
 * ErrorHandlerForTitleScene, whose dialogs call onAppear again, so the whole sequence restarts
 * after each failure. OnClickStart plays the title voice and then moves to the tutorial, a deep
 * link or MyPage.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// タイトル画面コントローラ
/// </summary>
public class TitleController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string BackgroundTexture = "BackgroundTexture";
    }

    public static string PrefabDirPath { get { return "Prefabs/Title"; } }
    public static string PrefabName { get { return "TitleController"; } }
    protected override string BGMAssetCode { get { return LocalAssetService.AssetCode.BGMTop; } }

    [SerializeField]
    private Texture2D defaultBackgroundTexture;
    [SerializeField]
    private UITexture campaignBackground;
    [SerializeField]
    private UIButton movieButton;
    [SerializeField]
    private UILabel versionLabel;
    [SerializeField]
    private GameKit.GKUILayer startTapLayer;
    [SerializeField]
    private UIButton inquiryButton;
    [SerializeField]
    private UIButton clearCacheButton;
    [SerializeField]
    private SafeAreaLayoutCoordinator safeAreaLayoutCoordinator;

    /// <summary>
    /// Set by OnShowProgress while the preload runs. It stays null if the loader never calls that
    /// callback, which is why it is null-checked before closing.
    /// </summary>
    private ProgressView progressView;
    /// <summary>
    /// Opened in onWillAppear and closed only after a successful preload.
    /// </summary>
    private TitleView titleLoadingView;

    // TitleAssetには「キャンペーン画像」と「タイトルロードのガチャボイス」が同梱されている
    private string titleVoiceAssetCode;

    public override bool IsFullScreen { get { return true; } }

    public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
    {
        // The application timeout interval is written to prefs every time the title screen is
        // about to appear.
        GameKit.PrefUtil.SetFloat("timeout_interval", AppApplication.ApplicationTimeoutInterval);

        // IsFullScreen is always true here, so the expander is added whenever campaignBackground
        // is assigned.
        if (IsFullScreen && campaignBackground != null)
        {
            FullScreenExpander fullScreenExpander = campaignBackground.gameObject.AddComponent<FullScreenExpander>();
            fullScreenExpander.Initialize(FullScreenExpander.FitType.Height);
        }

        // The background starts hidden. It is shown again either by a BackgroundTexture parameter
        // below or after the preload succeeds.
        GameKit.UIUtil.TrySetActive(campaignBackground, false);

        // Example: with a BackgroundTexture parameter, that texture is shown on campaignBackground
        // and also given to TitleView. Without one, TitleView gets defaultBackgroundTexture and
        // campaignBackground stays hidden.
        Texture2D texture2d = defaultBackgroundTexture;
        if (controllerParameter != null)
        {
            Texture2D backgroundTexture = controllerParameter.GetValue<Texture2D>(ParameterKey.BackgroundTexture);
            if (backgroundTexture != null)
            {
                GameKit.UIUtil.TrySetTexture(campaignBackground, backgroundTexture);
                GameKit.UIUtil.TrySetActive(campaignBackground, true);
                texture2d = backgroundTexture;
            }
        }

        // The loading view sits at SecondUILayerL1 depth and stays open until StartPreloading
        // succeeds.
        titleLoadingView = PresentModalView<TitleView>(TitleView.Prefab, LayerDefine.LayerDepth.SecondUILayerL1);
        titleLoadingView.Initialize(texture2d);

        versionLabel.SetText(string.Format(AppLocalization.Dictionary.TitleVersionFormat, GameKit.AppMetaInfoUtil.GetBundleVersion()));

        // No server call is made before the screen appears, so completion is reported straight
        // away.
        completion(GameKit.ControllerTransitionStatus.Completed);
    }


    public override void onAppear()
    {
        // History is cleared so that no earlier screen stays in the transition history once the
        // title is showing.
        ClearTransitionHistory();

        // If the stored flag says Game Center is connected, the account is authenticated again
        // before preloading. On success, the social account connection is synchronised first and
        // preloading starts from its callback. On failure, the flag is cleared and preloading
        // starts at once.
        if (SocialGameServerCommunicator.IsGameCenterAccountConnected())
        {
            // ローディングを手動で表示する
            GameKit.SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Mini);
            SocialGameServerCommunicator.Authenticate(
                delegate (bool _isSuccess)
                {
                    // ローディングを手動で閉じる
                    GameKit.SingletonGameObject<Loading>.SharedInstance.Hide();

                    if (_isSuccess)
                    {
                        SocialAccountUtil.SyncronizeSocialAccountConnection(this, ErrorHandlerForTitleScene(), new ResponseValidator(), delegate ()
                            {
                                StartPreloading();
                            }
                        );
                    }
                    else
                    {
                        // リモートでアカウント情報が見つけられなかったので、アプリ内の認証済みステータスを解除
                        SocialGameServerCommunicator.SetGameCenterAccountConnected(false);
                        StartPreloading();
                    }
                });
        }
        else
        {
            StartPreloading();
        }

        // This runs right away, without waiting for authentication or preloading to finish.
        safeAreaLayoutCoordinator.Coordinate();
    }

    private void StartPreloading()
    {        
        // Conversion data is sent on every preload attempt, including the retries triggered by
        // error dialogs through onAppear.
        GameKit.Service<AppFoxService>.SharedInstance.SendConversionData();

        GameKit.SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Mini);
        // The loader is given OnShowProgress and OnUpdateProgress to drive the progress bar, and a
        // ResponseValidator to check the response.
        ServerCommunicator.Load(new PreloadAssetsRequest(), delegate (ServerResponse _response)
        {
            // ローディングを手動で閉じる
            GameKit.SingletonGameObject<Loading>.SharedInstance.Hide();

            // The progress view is closed whether or not the preload succeeded.
            if(progressView != null){
                progressView.Close();
            }

            if (_response.IsSuccess)
            {
                PreloadAssetsResponse response = _response as PreloadAssetsResponse;
                GameKit.Service<PreloadAssetService>.SharedInstance.StorePrepareLoadAssets(response.AssetDictionary, response.PreloadAssetsVersion);
                GameKit.SingletonInstance<CharacterNameCatalog>.SharedInstance.Load();
                // Kept for OnClickStart, which plays this voice when the player taps to start.
                titleVoiceAssetCode = response.TitleVoiceAssetCode;

                AppApplication.InReview = response.InReview;

                if(response.UserPreference != null){
                    response.UserPreference.SyncDefaultPlayerPrefs();
                }

                // When a title texture code is sent and found in the asset dictionary, its code,
                // path and CRC are saved under SplashController's pref keys. When the code is
                // empty, those keys are deleted. When a code is sent but not found, the prefs and
                // the background are left as they are.
                if (!string.IsNullOrEmpty(response.TitleTextureAssetCode))
                {
                    Asset asset = response.AssetDictionary.Asset(response.TitleTextureAssetCode);

                    if (asset != null)
                    {
                        GameKit.PrefUtil.SetString(SplashController.TitleAssetPrefKey.Code.ToString(), asset.Code);
                        GameKit.PrefUtil.SetString(SplashController.TitleAssetPrefKey.Path.ToString(), asset.Path);
                        GameKit.PrefUtil.SetString(SplashController.TitleAssetPrefKey.CRC.ToString(), asset.CRC);

                        // The background is faded in only if it is not already showing, for
                        // example from a BackgroundTexture parameter. The tween runs alpha from 0
                        // to 1 over 0.6 seconds.
                        if (!campaignBackground.gameObject.activeInHierarchy)
                        {
                            GameKit.UIUtil.TrySetTextureLazy(campaignBackground, response.AssetDictionary, response.TitleTextureAssetCode);

                            GameKit.UIUtil.TrySetActive(campaignBackground, true);
                            GameKit.TweenA.Add(campaignBackground.gameObject, 0.6f, 1f).From(0f);
                        }
                    }
                }
                else
                {
                    GameKit.PrefUtil.DeleteKey(SplashController.TitleAssetPrefKey.Code.ToString());
                    GameKit.PrefUtil.DeleteKey(SplashController.TitleAssetPrefKey.Path.ToString());
                    GameKit.PrefUtil.DeleteKey(SplashController.TitleAssetPrefKey.CRC.ToString());

                    // When there is no title texture, alpha fades from 1 to 0 over 0.6 seconds and
                    // the background is then deactivated. This runs even if the background was
                    // already hidden.
                    GameKit.TweenA.Add(campaignBackground.gameObject, 0.6f, 0f).From(1f).Then(new Uween.Callback(delegate
                    {
                        GameKit.UIUtil.TrySetActive(campaignBackground, false);

                    }));
                }

                // The loading view is closed and the start tap is wired up only after a successful
                // preload, so the game cannot start before the asset data is stored.
                titleLoadingView.Close();

                // タッチUIの取得
                TouchEventListener startTapTouchEventListener = ComponentUtil.GetComponent<TouchEventListener>(startTapLayer.gameObject);
                // onClick is assigned, not added to, so repeated successful preloads do not stack
                // start handlers.
                startTapTouchEventListener.onClick = delegate (GameObject _go, Vector2 _position)
                {
                    OnClickStart();
                };

            }
            else
            {
                // On failure the title handler shows a dialog, and closing it calls onAppear,
                // which runs authentication and preloading again.
                AppErrorHandler errorHandler = ErrorHandlerForTitleScene();
                errorHandler.Handle(_response);
            }
        }, OnShowProgress, OnUpdateProgress, new ResponseValidator());
    }

    // タイトル画面用エラーハンドラ
    private AppErrorHandler ErrorHandlerForTitleScene()
    {
        // A new handler is built for each use. The closures below capture it so they can read
        // Status.Message from the failed response.
        AppErrorHandler errorHandler = new AppErrorHandler(this);

        // NetworkError時の動作
        errorHandler.OnNetworkError = delegate (AppStatus.Code _appStatusCode)
        {
            // For network errors the message is looked up by status code, and closing the dialog
            // retries from onAppear.
            ShowDialogView(AppErrorHandler.GetErrorMessage(_appStatusCode), null, delegate ()
                {
                    onAppear();
                });
        };

        // 失敗時の挙動
        errorHandler.OnFailure = delegate (AppStatus.Code _appStatusCode)
        {
            switch (_appStatusCode)
            {
                case AppStatus.Code.Maintenance:
                    // The maintenance dialog is shown at the alert dialog layer with the server's
                    // message, and closing it retries from onAppear.
                    var dialog = PresentModalView<MaintenanceDialogView>(MaintenanceDialogView.Prefab, LayerDefine.LayerDepth.AlertDialogLayer, false, false);
                    dialog.Initialize(errorHandler.Status.Message);
                    dialog.AddOnCloseDelegate(delegate (UILayerView _layer)
                    {
                        onAppear();
                    });
                    break;
                case AppStatus.Code.ClientUpdateRequired:
                    string updateRequiredTitle = AppLocalization.Dictionary.UpdateRequiredTitle;
                    ShowDialogView(AppLocalization.Dictionary.UpdateRequiredMessage, updateRequiredTitle, delegate ()
                    {
                        // For ClientUpdateRequired, Status.Message is opened as a URL in the
                        // browser, then onAppear runs again.
                        GameKit.Service<BrowserService>.SharedInstance.OpenURL(errorHandler.Status.Message, null);
                        onAppear();
                    });
                    break;
                // Any other failure shows the generic network error text when the server message
                // is empty. Otherwise it shows the server's message under the Info title. Both
                // dialogs retry from onAppear.
                default:
                    // NetworkError以外のError
                    if (string.IsNullOrEmpty(errorHandler.Status.Message))
                    {
                        // 通信エラーメッセージ表示
                        ShowDialogView(AppLocalization.Dictionary.NetworkErrorMessage, null, delegate ()
                        {
                            onAppear();
                        });
                    }
                    else
                    {
                        // サーバから送られたエラーメッセージ表示
                        string dialogTitle = AppLocalization.Dictionary.Info;
                        ShowDialogView(errorHandler.Status.Message, dialogTitle, delegate ()
                        {
                            onAppear();
                        });
                    }
                    break;
            }
        };
        return errorHandler;
    }

    public void UpdateDeviceToken()
    {
        // If no token has been stored under "device_token", nothing is sent.
        string deviceToken = GameKit.PrefUtil.GetString("device_token");
        if (string.IsNullOrEmpty(deviceToken))
        {
            return;
        }
        var request1 = new UpdateDeviceTokenRequest(deviceToken);
        // The token is posted directly with a GKHttpClient rather than through CommunicateServer.
        var client = new GameKit.GKHttpClient();
        client.POST(request1.URL, request1.CreateQueryDictionary(), delegate (GameKit.GKHttpClient _res)
        {
        }, 10f);
    }

    public void OnClickStart()
    {
        // The loading indicator shown here is hidden by the chain below after its one-second wait.
        GameKit.SingletonGameObject<Loading>.SharedInstance.Show(Loading.LoadingViewType.Mini);

        UpdateDeviceToken();

        // The chain plays the title voice, waits one second, hides the loading indicator and then
        // runs the single transition step chosen below. Nothing runs until Execute is called at
        // the end.
        var chain = GameKit.ActionChainManager.Create(this.gameObject);
        chain.Add(delegate ()
        {
            GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, titleVoiceAssetCode, AudioPlayService.AudioLayerType.Voice, true);
        });
        chain.Wait(1f);
        chain.Add(delegate ()
        {
            GameKit.SingletonGameObject<Loading>.SharedInstance.Hide();
        });

        // An unfinished tutorial where the opening movie checkpoint is not passed goes to
        // InitialDownloadController. An unfinished tutorial past that checkpoint sends
        // TutorialCurrentRequest. A finished tutorial tries a deep link, with a switch to MyPage
        // as the delegate passed in.
        if (!TutorialConductor.IsTutorialFinished())
        {
            // チュートリアルを最後まで実行していない場合

            if (!TutorialConductor.IsPassedCheckPoint(TutorialConductor.CheckPointType.OpeningMovie))
            {
                // オープニング動画を未視聴 => 動画を視聴しチュートリアルを開始
                chain.Add(delegate ()
                {
                    AppApplication.SwitchController<InitialDownloadController>(Loading.LoadingViewType.Mini);
                });
            }
            else
            {
                // オープニング動画を視聴済み => チュートリアル再開
                chain.Add(delegate ()
                {
                    var request = new TutorialCurrentRequest();
                    CommunicateServer(request, delegate (ServerResponse _response)
                    {
                        // サーバ側の状態更新のみなので、レスポンスは特に処理しない
                    }, isLoading: true);
                });
            }
        }
        else
        {
            // チュートリアルを最後まで実行している場合

            chain.Add(delegate ()
            {
                // ソーシャル / キャンペーン画面のプッシュ通知からの遷移だったら処理
                DeepLinker.TrySwitchControllerByUrlScheme(this, delegate ()
                {
                    // マイページへ
                    AppApplication.SwitchController<MyPageController>(Loading.LoadingViewType.Mini);
                });

            });
        }

        // Execute is called only after every step has been added, so the branch chosen above runs
        // after the voice, the wait and the hide.
        chain.Execute();
    }

    public void OnClickChange()
    {
        // Opens the TakeOverView as a modal over the title screen.
        PresentModalView<TakeOverView>(TakeOverView.Prefab, true, true);
    }

    public void OnClickMovie()
    {
        // All audio is stopped before the opening movie plays. PlayBGM is passed as the completion
        // callback to bring the background music back afterwards.
        CommonAudioPlayer.StopAll();
        var movieView = PresentModalView<MovieTextureView>(MovieTextureView.Prefab);

        movieView.Play(MovieTextureView.MovieFilename.Opening, isAutoClose: true, onCompletedCallback: PlayBGM);
    }

    public void OnClickInquiry()
    {
        AppMailer.ShowSubjects();
    }

    public void OnClickRule()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
        AppBrowser.ShowBrowserView(AppLocalization.Dictionary.URLServiceRule, AppLocalization.Dictionary.TitleUserPolicyButtonLabel);
    }

    public void OnClickClearCache()
    {
        var text = AppLocalization.Dictionary.ClearCacheConfirmMessage;
        // Unity's asset cache is cleared only if the player confirms. A second dialog then reports
        // that the clear has finished.
        ShowDialogView(text, null, delegate ()
        {
            Caching.CleanCache();
            var done = AppLocalization.Dictionary.ClearCacheEndMessage;
            ShowDialogView(done);
        }, null, true, true);
    }

    private void OnShowProgress()
    {
        // The progress view is opened at ModalLayerL2 depth and starts at 0.
        progressView = PresentModalView<ProgressView>(ProgressView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        progressView.UpdateValue(0f);
    }

    private void OnUpdateProgress(GameKit.ResourceLoader loader)
    {
        // Progress is the share of assets loaded so far. Example: 30 loaded of 120 requested gives
        // 0.25. If the source count is 0, the float division yields NaN.
        float p = (loader.DestAssetDictionary.Count / (float)loader.SrcAssetDictionary.Count);
        progressView.UpdateValue(p);

        // On a loader error the progress view is closed here. The preload callback in
        // StartPreloading also closes it whenever the field is set.
        if (loader.IsErrorOccurred)
        {
            progressView.Close();
        }
    }
}
