/*
 * Shows the training-plan top screen and lets the player pick, start, follow or finish a plan.
 * onWillAppear stores a ManagementTopResponse from the server, and every later method reads it, so
 * onAppear must run after that request completes. onAppear fills the plan buttons, chooses one
 * running plan to display (card, activity, status text and a looping mini character motion) and
 * starts a one-second timer that refreshes the buttons and the finish overlay. Tapping a plan
 * either changes the displayed running plan, opens ManagementPlanController, or shows unlock
 * conditions, and finishing requests the result and plays a result sequence before switching to
 * ManagementResultController. Controllers opened here get a back-key action that reopens this
 * screen on the displayed plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameKit;
using UnityEngine;

/// <summary>
/// マネージメントトップ
/// 特訓プランを選択できるコントローラ
/// </summary>
public class ManagementTopController : AppPrefabController
{
    /// <summary>
    /// マネージメント プランボタン
    /// 特訓プラン選択ボタン
    /// </summary>
    [SerializeField]
    List<ManagementPlanButton> planButtons;
    /// <summary>
    /// カードの表示
    /// </summary>
    [SerializeField]
    CardViewModel currentUserCardViewModel;
    /// <summary>
    /// アクティビティの表示
    /// </summary>
    [SerializeField]
    ManagementActivityViewModel currentActivityViewModel;
    /// <summary>
    /// ステータスの表示
    /// </summary>
    [SerializeField]
    UILabel statusLabel;
    /// <summary>
    /// ミニキャラクタのトランスフォーム
    /// </summary>
    [SerializeField]
    Transform miniCharacterTransform;
    /// <summary>
    /// 終了タッチ画面
    /// </summary>
    [SerializeField]
    GameObject finishTouchScreen;
    /// <summary>
    /// グローバルUI
    /// </summary>
    [SerializeField]
    GameObject globalUI;

    /// <summary>
    /// パラメータキー
    /// </summary>
    public class ParameterKey
    {
        /// <summary>
        /// 選択する特訓ID
        /// </summary>
        public static readonly string ManagementId = "ManagementId";
    }

    /// <summary>
    /// プレハブのディレクトリパス
    /// </summary>
    public static string PrefabDirPath
    {
        get
        {
            return "Prefabs/Management";
        }
    }

    /// <summary>
    /// プレハブの名前
    /// </summary>
    public static string PrefabName
    {
        get
        {
            return "ManagementTopController";
        }
    }
    /// <summary>
    /// BGMのアセットコード
    /// </summary>
    protected override string BGMAssetCode
    {
        get
        {
            return PreloadAssetCodes.BGMMain;
        }
    }
    /// <summary>
    /// 選択中のマネージメント・プランのID
    /// </summary>
    int selectedManagementPlanId;
    /// <summary>
    /// サーバーレスポンス 
    /// </summary>
    ManagementTopResponse response;
    /// <summary>
    /// ミニキャラクタビュー
    /// </summary>
    MiniCharacterView miniCharacterView;

    /// <summary>
    /// 進行中の特訓
    /// </summary>
    UserCurrentManagement userCurrentManagement;

    /// <summary>
    /// 定期更新用タイマー
    /// </summary>
    GameKit.CallBackPerInterval timer;

    /// <summary>
    /// コントローラが画面に飛び出す直前の処理
    /// </summary>
    /// <param name="controllerParameter"></param>
    /// <param name="completion"></param>
    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Preferred plan to display; the back-key action built in SwitchControllerWithReturnAction
        // passes the displayed plan id back under this key, so returning restores the same plan.
        selectedManagementPlanId = controllerParameter.GetValue<int>(ParameterKey.ManagementId);
        //特訓のトップ情報を取得
        var request = new ManagementTopRequest();
        // The transition is completed only inside the success callback, after the response is
        // stored, so onAppear can read response without waiting.
        CommunicateServerOnWillAppear(request, delegate(ServerResponse _response)
        {
            // The as-cast gives null if the server returns another response type.
            response = _response as ManagementTopResponse;
            completion.Invoke(ControllerTransitionStatus.Completed);
        }, completion);
    }

    /// <summary>
    /// コントローラーが画面に現れた時に呼ばれる
    /// </summary>
    public override void onAppear()
    {
        // Created before any plan is selected because PlayMiniCharacter, reached through
        // SelectUserCurrentManagement, uses this view.
        miniCharacterView = AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL3);

        SetupPlanButtons();

        // Three cases: no running plans shows the default background, hides the card and activity
        // and adds the empty view; a running plan matching the requested id is shown; otherwise
        // the first running plan is shown. Example: running plans 3 and 5 with requested id 7 take
        // the else branch and show UserCurrentManagements[0].
        if (DictionaryUtil.IsNullOrEmpty(response.UserCurrentManagementMap))
        {
            // Only the empty case sets the background here; the other branches leave it untouched.
            UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.DefaultBackgroundAssetCode);
            UIUtil.TrySetActive(currentUserCardViewModel, false);
            UIUtil.TrySetActive(currentActivityViewModel, false);
            AddView<ManagementCurrentEmptyView>(ManagementCurrentEmptyView.Prefab, LayerDefine.LayerDepth.UILayerL2);
        }
        else if (response.UserCurrentManagementMap.ContainsKey(selectedManagementPlanId))
        {
            SelectUserCurrentManagement(response.UserCurrentManagementMap[selectedManagementPlanId]);
        }
        else
        {
            SelectUserCurrentManagement(response.UserCurrentManagements[0]);
        }

        // Drives UpdateView once per second while Doing is true; PlayResult turns Doing off.
        timer = gameObject.AddMissingComponent<CallBackPerInterval>();
        timer.Callback = UpdateView;
        timer.Interval = 1.0f;
        timer.Doing = true;

        // Called once now so the overlay and buttons are correct before the first timer tick.
        UpdateView();
    }

    /// <summary>
    /// プランボタンをセットする
    /// </summary>
    void SetupPlanButtons()
    {
        // Buttons are filled in the order of response.Managements; once the index passes the last
        // button the loop stops, so with 4 buttons and 6 managements only the first 4 are shown
        // and the rest are skipped.
        var planButtonIndex = 0;
        foreach (var management in response.Managements)
        {
            if (!ListUtil.IsIndexInside(planButtons, planButtonIndex))
            {
                break;
            }

            // This local shadows the field; both stay null when the management has no running
            // entry, and userCard also stays null when the card id is missing from UserCardMap.
            UserCurrentManagement userCurrentManagement = null;
            UserCard userCard = null;
            if (response.UserCurrentManagementMap.TryGetValue(management.Id, out userCurrentManagement))
            {
                response.UserCardMap.TryGetValue(userCurrentManagement.CardId, out userCard);
            }

            planButtons[planButtonIndex].Initialize(
                management,
                response.UserManagement,
                userCurrentManagement,
                userCard,
                response.AssetDictionary,
                OnClickManagement
            );

            ++planButtonIndex;
        }
    }

    /// <summary>
    /// 定期的に更新する内容を記述したメソッド
    /// </summary>
    void UpdateView()
    {
        // Re-evaluated on every tick; the finish overlay shows only while a plan is displayed and
        // its Finished flag is true.
        UIUtil.TrySetActive(finishTouchScreen, userCurrentManagement != null && userCurrentManagement.Finished);

        foreach (var planButton in planButtons)
        {
            planButton.UpdateView();
        }
    }

    /// <summary>
    /// 表示中の選手を変更する
    /// </summary>
    /// <param name="userCurrentManagement"></param>
    void SelectUserCurrentManagement(UserCurrentManagement userCurrentManagement)
    {
        // Null or the same object already displayed returns early, so tapping the displayed plan
        // again does not rebind the views or restart the motion.
        if (userCurrentManagement == null || userCurrentManagement == this.userCurrentManagement)
        {
            return;
        }

        // Dictionary indexers throw KeyNotFoundException if the activity or card id is absent from
        // the response maps.
        var activity = response.ManagementActivityMap[userCurrentManagement.ActivityId];
        currentUserCardViewModel.AssetDictionary = response.AssetDictionary;
        currentUserCardViewModel.UserCard = response.UserCardMap[userCurrentManagement.CardId];
        currentActivityViewModel.BindEntityToView(response.AssetDictionary, activity);
        // The fever text is used only when both Fever and ElapsedHalf are true; any other
        // combination shows the normal text.
        if (userCurrentManagement.Fever && userCurrentManagement.ElapsedHalf)
        {
            UIUtil.TrySetText(statusLabel, activity.FeverStatus);
        }
        else
        {
            UIUtil.TrySetText(statusLabel, activity.NormalStatus);
        }
        PlayMiniCharacter(userCurrentManagement.ManagementId, activity);

        // The field is set after the views are bound, and the following UpdateView re-evaluates
        // the overlay for the newly displayed plan.
        this.userCurrentManagement = userCurrentManagement;

        UpdateView();
    }

    /// <summary>
    /// ミニキャラのモーションを再生する
    /// </summary>
    /// <param name="managementId"></param>
    /// <param name="activity"></param>
    void PlayMiniCharacter(int managementId, ManagementActivity activity)
    {
        // The previous motion is cleared first so only one mini character plays; the new one is
        // shown, at miniCharacterTransform's local position and scale, only after Ready finishes
        // loading the single asset.
        miniCharacterView.SsMotionManager.Clear();
        var ssAssetCode = response.SsAssetCodeMap[managementId];
        var ssAssetMap = new Dictionary<string, Asset>();
        ssAssetMap.Add(ssAssetCode, response.AssetDictionary.Asset(ssAssetCode));
        miniCharacterView.SsMotionManager.Ready(ssAssetMap, delegate()
        {
            miniCharacterView.DisableEffect();
            miniCharacterView.SsMotionManager.Show(ssAssetCode, miniCharacterTransform.localPosition, miniCharacterTransform.localScale);
            miniCharacterView.SsMotionManager.PlayLoopMotion(ssAssetCode, activity.SsMotionName);
        });
    }

    /// <summary>
    /// 特訓プラン
    /// </summary>
    /// <param name="management"></param>
    void OnClickManagement(Management management)
    {
        // Order of checks: a released plan that is running becomes the displayed plan; a released
        // plan that is not running opens ManagementPlanController with its id; an unreleased plan
        // opens the unlock-condition modal.
        if (response.UserManagement.ReleasedManagementIds.Contains(management.Id))
        {
            if (response.UserCurrentManagementMap != null && response.UserCurrentManagementMap.ContainsKey(management.Id))
            {
                SelectUserCurrentManagement(response.UserCurrentManagementMap[management.Id]);
                return;
            }
            else
            {
                var parameter = new ControllerParameter();
                parameter.Add(ManagementPlanController.ParameterKey.ManagementId, management.Id);
                SwitchControllerWithReturnAction<ManagementPlanController>(parameter);
            }
        }
        else
        {
            //解放済み特訓なら選択できるようにし、未解放なら解放条件を確認できるようにする
            var v = PresentModalView<ManagementUnlockConditionView>(ManagementUnlockConditionView.Prefab, true, true);
            string requiredAction;
            // TryGetValue leaves the strings null when a management has no entry, and null is
            // passed to the view as is.
            response.RequiredActionToUnlockMap.TryGetValue(management.Id, out requiredAction);
            string supplementaryInformation;
            response.SupplementaryInformationToUnlockMap.TryGetValue(management.Id, out supplementaryInformation);
            v.Initialize(requiredAction, supplementaryInformation);
            return;
        }
    }

    /// <summary>
    /// 特訓終了
    /// </summary>
    public void OnClickFinish()
    {
        // Does nothing unless the displayed plan is finished, matching when the finish overlay is
        // visible.
        if (userCurrentManagement != null && userCurrentManagement.Finished)
        {
            var request = new ManagementResultRequest(userCurrentManagement.ManagementId);
            CommunicateServer(request, delegate(ServerResponse _response)
            {
                var managementResultResponse = _response as ManagementResultResponse;
                PlayResult(managementResultResponse);
            });
        }
    }

    /// <summary>
    /// 特訓記録を開く
    /// </summary>
    public void OnClickJournal()
    {
        // The journal's activity and story links open their lists with a back-key action that
        // returns here.
        var v = PresentModalView<ManagementJournalView>(ManagementJournalView.Prefab, true, true);
        v.Initialize(response.TotalManagedCount, response.TotalManagedMinutes, response.CharacterIdManagedCountRankingMap, response.CharacterMap,
            response.AssetDictionary);
        v.OnClickActivityList = delegate
        {
            SwitchControllerWithReturnAction<ManagementActivityListController>();
        };
        v.OnClickStoryList = delegate
        {
            SwitchControllerWithReturnAction<ManagementStoryListController>();
        };
    }

    /// <summary>
    /// 特訓結果を表示する
    /// </summary>
    /// <param name="resultResponse"></param>
    void PlayResult(ManagementResultResponse resultResponse)
    {
        // The chain runs its steps in order; the middle step passes _completion to the player
        // view, so the switch to the result controller waits until the result animation ends.
        var chain = ActionChainManager.Create(gameObject);
        //戻りキーで他の画面に行けなくしたり、グローバルUIを非表示にする等
        chain.Add(delegate()
        {
            ClearTransitionHistory();
            UIUtil.TrySetActive(globalUI, false);
            UIUtil.TrySetActive(finishTouchScreen, false);
            // Stopping the timer is required: Finished is still true, so the next UpdateView would
            // otherwise turn the finish overlay back on during the animation.
            timer.Doing = false;
            //未操作防止のレイヤー
            var planeView = AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.UILayerL4);
            //フレーム毎のレイキャスト侵入防止対応
            TouchEventListener.Get(planeView.Layer.gameObject);
        });

        //演出再生
        chain.Add(delegate(Action _completion)
        {
            var playerView = AddView<ManagementResultPlayerView>(ManagementResultPlayerView.Prefab, LayerDefine.LayerDepth.UILayerL5);
            playerView.Play(resultResponse, miniCharacterTransform, _completion);
        });

        chain.Add(delegate()
        {
            var parameter = new ControllerParameter();
            //はしたshader対応 再生成するとshaderが元に戻るので、そうならないトランジション処理に変更
            parameter.Add(ManagementResultController.ParameterKey.ManagementResultResponse, resultResponse);
            // Passed along with the response so the result controller keeps the stopped audio
            // assets.
            parameter.Add(AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true);
            AppApplication.SwitchController<ManagementResultController>(parameter);
        });

        chain.Execute();
    }

    /// <summary>
    /// コントローラ切替（戻りキーで現在の特訓コントローラに戻る実装）
    /// </summary>
    /// <param name="param"></param>
    void SwitchControllerWithReturnAction<T>(ControllerParameter param)
        where T : IController
    {
        // The closure reads userCurrentManagement when the back key fires and reopens this
        // controller by class name with that plan's id; with no plan displayed the parameter is
        // empty.
        param.BackKeyAction = delegate()
        {
            var parameter = new ControllerParameter();
            if (userCurrentManagement != null)
            {
                parameter.Add(ParameterKey.ManagementId, userCurrentManagement.ManagementId);
            }
            AppApplication.SwitchController(GetType().Name, parameter);
        };

        AppApplication.SwitchController<T>(param);
    }

    /// <summary>
    /// コントローラ切替（戻りキーで現在の特訓コントローラに戻る実装）
    /// </summary>
    void SwitchControllerWithReturnAction<T>()
        where T : IController
    {
        // Same as the overload above but with a fresh, empty parameter.
        SwitchControllerWithReturnAction<T>(new ControllerParameter());
    }
}
