/*
 * Shows the login bonus board. onWillAppear reads the user's bonus, assets and history flag, moves
 * the board and character message to their off-screen start positions, fills the labels and
 * per-day slots, and initializes the Live2D character, reporting completion only when the
 * character is ready. StartLoginBonus plays the title animation, whose board callback slides the
 * character, message and panel in; it then plays the stamp over today's slot and waits for one
 * tap. That tap either finishes directly when replaying as history or shows the bonus dialog
 * first.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class LoginBonusController : AppPrefabController
{
    private class PartsRootName
    {
        public static readonly string Title = "loginBonus_title";
        public static readonly string Stamp = "loginBonus_stamp";
    }

    private class CallbackKey
    {
        /// <summary>
        /// Callback name fired by the title animation when the board should appear.
        /// </summary>
        public static readonly string AppearBoard = "appear_loginBonus_board";
    }

    public class ParameterKey
    {
        public static readonly string UserLoginBonus = "UserLoginBonus";
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string IsPlayAsHistory = "IsPlayAsHistory";
    }
    public static string PrefabDirPath
    {
        get { return "Prefabs/MyPage"; }
    }
    public static string PrefabName
    {
        get { return "LoginBonusController"; }
    }

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel period;

    [SerializeField]
    private GameObject bonusPanel;

    [SerializeField]
    private List<ContentViewModel> contentViewModels;

    [SerializeField]
    private UIEventListener tapEventListener;

    [SerializeField]
    private GameObject touchScreenText;

    [SerializeField]
    private GameObject characterMessage;

    [SerializeField]
    private Live2DCharacterHelper characterHelper;

    private UserLoginBonus userLoginBonus;
    private SsMotionView motionView;
    private Asset loginBonusAsset;
    private Dictionary<string, Asset> assets;
    private bool isPlayAsHistory;

    /// <summary>
    /// Slide endpoints: the panel moves on X from 850 to 217, and the message and character from
    /// -850 to -252, each over slideDuration (0.5 seconds).
    /// </summary>
    private readonly static Vector3 bonusPanelStartPosition = new Vector3(850.0f, 5.0f, 0.0f);
    private readonly static Vector3 bonusPanelPosition = new Vector3(217.0f, 5.0f, 0.0f);
    private readonly static Vector3 characterMessageStartPosition = new Vector3(-850.0f, -150.0f, 0.0f);
    private readonly static Vector3 characterMessagePosition = new Vector3(-252.0f, -150.0f, 0.0f);
    private readonly static Vector3 characterStartPosition = new Vector3(-850.0f, 0.0f, 0.0f);
    private readonly static Vector3 characterPosition = new Vector3(-252.0f, 0.0f, 0.0f);
    private readonly static float slideDuration = 0.5f;

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        userLoginBonus = controllerParameter.GetValue<UserLoginBonus>(ParameterKey.UserLoginBonus);
        assets = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        isPlayAsHistory = controllerParameter.GetValue<bool>(ParameterKey.IsPlayAsHistory);

        Costume costume = userLoginBonus.Costume;

        bonusPanel.transform.localPosition = bonusPanelStartPosition;
        characterMessage.transform.localPosition = characterMessageStartPosition;
        touchScreenText.gameObject.SetActive(false);

        // Labels and slots are filled before the character loads, so the board is already
        // populated when the transition completes.
        SetUserLoginBonus(userLoginBonus);

        loginBonusAsset = assets.Asset(userLoginBonus.LoginBonus.AnimationAssetCode);

        Asset mainmotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
        // コスチューム差分対応
        Dictionary<string, Asset> filteredAssets = new Dictionary<string, Asset>();
        filteredAssets.Add(costume.CostumeAssetCode, assets[costume.CostumeAssetCode]);

        // The transition completes only from this callback, once the character helper has finished
        // initializing.
        characterHelper.Initialize(userLoginBonus.Character, costume, null, assets, mainmotionAsset, () =>
        {
            completion(ControllerTransitionStatus.Completed);
        });
    }

    private void SetUserLoginBonus(UserLoginBonus userLoginBonus)
    {
        title.text = userLoginBonus.LoginBonus.Name;
        period.text = string.Format(AppLocalization.Dictionary.LoginBonusPeriodFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(userLoginBonus.LoginBonus.EndedOn));

        // Each serialized slot shows the bonus at the same index, or is hidden when there are
        // fewer bonuses; with 7 slots and 5 bonuses, slots 5 and 6 are hidden.
        for (int i = 0; i < contentViewModels.Count; i++)
        {
            if (i < userLoginBonus.LoginBonus.Bonuses.Count)
            {
                Content content = userLoginBonus.LoginBonus.Bonuses[i];
                contentViewModels[i].BindEntityToView(assets, content);
                // The content view gets its own index and the user's DayCount.
                contentViewModels[i].gameObject.GetComponent<LoginBonusContentView>().Initialize(content, i, userLoginBonus.DayCount);
            }
            else
            {
                contentViewModels[i].gameObject.SetActive(false);
            }
        }
    }

    public void StartLoginBonus(Action completion)
    {
        // The motion view is created here, so both animations depend on StartLoginBonus running
        // first.
        motionView = AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL2);

        PlayTitleAnimation(() =>
        {
            PlayStampAnimation(() =>
            {
                touchScreenText.gameObject.SetActive(true);

                tapEventListener.onClick = (_) =>
                {
                    // The handler clears itself, so only the first tap finishes the sequence.
                    tapEventListener.onClick = null;

                    if (isPlayAsHistory)
                    {
                        // 閲覧時はダイアログを出さない
                        completion();
                    }
                    else
                    {
                        ShowBonusDialog(completion);
                    }
                };
            });
        });
    }

    private void PlayTitleAnimation(Action completion)
    {
        // The character is shown in idle here; its greeting voice waits for the board callback.
        characterHelper.Show();
        characterHelper.PlayIdleMotion(false);

        //（演出作成時と）流れにそって喋るので、あえてここでは音声は再生していません！！こわい!!!
        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.Title).GetComponent<Script_SpriteStudio_Root>();
        GameObject go = motionView.PlayOnce(root, Vector3.zero, true, (_) => { });

        // The keyed action runs when the title animation reaches the board-appear callback, not
        // when this method returns.
        var callbackActions = new Dictionary<string, Action>()
        {
            // タイトル版：ボード演出（タイトルが上がり終わるタイミング）
            {CallbackKey.AppearBoard, () =>
                {
                                        // The character slides to X -252 over 0.5 seconds and
                                        // speaks its voice only after arriving.
                                        characterHelper.MoveHorizontalByLinear(characterPosition, slideDuration, ()=>
                    {
                        //キャラの挨拶はここで再生(sheetに書いてあるタイミングで再生)
                        //あと一旦require流れが終わるまではidleをさせないことにしました(よろしいかな？)
                        characterHelper.PlayVoice(userLoginBonus.Voice);
                    });

                    TweenXYZ.Add(characterMessage, slideDuration, characterMessagePosition);

                    // Only the panel tween calls completion; the character and message tweens use
                    // the same duration and are not awaited.
                    TweenXYZ.Add(bonusPanel, slideDuration, bonusPanelPosition).Then(() =>
                    {
                        // ※Idelにはもどらない
                        completion();
                    });

                }
            }
        };
        SsMotionUtil.SetCallBack(go, callbackActions);
    }

    private void PlayStampAnimation(Action completion)
    {
        // DayCount is 1-based, so day 3 stamps slot index 2; it must lie between 1 and the number
        // of slots.
        ContentViewModel viewModel = contentViewModels[userLoginBonus.DayCount - 1];

        Script_SpriteStudio_Root root = loginBonusAsset.GetObject<GameObject>(PartsRootName.Stamp).GetComponent<Script_SpriteStudio_Root>();
        GameObject go = motionView.PlayOnce(root, Vector3.zero, false, (_) =>
        {
            completion();
        });
        // Binding the stamp to the slot's object keeps the stamp on top of that day's slot.
        go.gameObject.AddComponent<TransformBinder>().Bind(viewModel.gameObject);
    }

    /// <summary>
    /// Shows today's bonus and day count in a modal dialog and calls completion when it closes.
    /// </summary>
    private void ShowBonusDialog(Action completion)
    {
        LoginBonusDialogView dialog = PresentModalView<LoginBonusDialogView>(LoginBonusDialogView.Prefab, true, true);
        var content = userLoginBonus.Bonus;
        var dayCount = userLoginBonus.DayCount;

        dialog.Initialize(assets, content, dayCount);
        dialog.AddOnCloseDelegate((_layer) =>
        {
            completion();
        });
    }
}
