using System;
using GameKit;
using UnityEngine;
using System.Collections.Generic;

public class LoginBonusAnniversaryTypeController : AppPrefabController
{
    private class PartsRootName
    {
        /// <summary>
        /// These must match root part names in the login bonus animation asset.
        /// </summary>
        public static readonly string Stamp = "xmas_stamp";
        public static readonly string Opening = "xmas_title";
    }

    public class ParameterKey
    {
        public static readonly string UserLoginBonus = "UserLoginBonus";
        public static readonly string AssetDictionary = "AssetDictionary";
        public static readonly string IsPlayAsHistory = "IsPlayAsHistory";

        /// <summary>
        /// Optional. When non-empty it replaces the default dialog message.
        /// </summary>
        public static readonly string AppMessage = "AppMessage";
    }
    public static string PrefabDirPath
    {
        get { return "Prefabs/MyPage"; }
    }
    public static string PrefabName
    {
        get { return "LoginBonusAnniversaryTypeController"; }
    }

    [SerializeField]
    private LoginBonusViewModel viewModel;

    [SerializeField]
    private UILabel period;

    [SerializeField]
    private ContentViewModel contentViewModel;

    [SerializeField]
    private Live2DCharacterHelper characterHelper;

    [SerializeField]
    private GKUILayer screenEffectLayer;

    [SerializeField]
    private ScreenEffectView screenEffectViewPrefab;

    [SerializeField]
    private GameObject grayViewPrefab;

    [SerializeField]
    private GameKit.GKUILayer backgroundLayer;

    [SerializeField]
    private GameKit.GKUILayer uiLayer;

    [SerializeField]
    private GameKit.GKUILayer touchLayer;

    private UserLoginBonus userLoginBonus = null;
    private Dictionary<string, Asset> assets = null;
    private bool isPlayAsHistory;

    private string appMessage;

    public Action OnFinishReceivedAnimation{ get; set; }

    public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        userLoginBonus = controllerParameter.GetValue<UserLoginBonus>(ParameterKey.UserLoginBonus);
        assets = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
        isPlayAsHistory = controllerParameter.GetValue<bool>(ParameterKey.IsPlayAsHistory);
        appMessage = controllerParameter.GetValue<string>(ParameterKey.AppMessage);

        // ボタンが押せないようにする
        UIUtil.TrySetActive(uiLayer, false);
        // The touch layer stays off until the stamp animation ends, so the dialog can't be opened
        // early.
        UIUtil.TrySetActive(touchLayer, false);

        //ホーム画面のタップを塞ぐ
        var backgroundListenr = ComponentUtil.GetComponent<TouchEventListener>(backgroundLayer.gameObject);
        // The empty handler is enough for the background listener to take the taps.
        backgroundListenr.onClick += (_go, _pos) => { };

        Asset mainmotionAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
        // The transition completes only after the character is initialized, so onAppear runs with
        // it loaded.
        characterHelper.Initialize(userLoginBonus.Character, userLoginBonus.Costume, null, assets, mainmotionAsset, () =>
        {
            completion(ControllerTransitionStatus.Completed);
        });
    }

    public override void onAppear()
    {
        // 画面表示に必要なデータをバインド
        UpdateView();

        SsMotionView motionView = null;
        var animationAsset = new SsAnimationAsset();
        animationAsset.Initialize(assets.Asset(userLoginBonus.LoginBonus.AnimationAssetCode));

        ActionChainManager action = ActionChainManager.Create(gameObject);
        // 表示開始演出
        action.Add((_completion) =>
        {
            // The gray view sits one depth above the UI layer and the opening animation two above
            // it, so the enum cast depends on those depths existing.
            PlainView grayView = AddView<PlainView>(grayViewPrefab, (LayerDefine.LayerDepth)(uiLayer.LayerDepth + 1));//ちょっとハードコード気味な...
            // 表示開始演出
            motionView = AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(uiLayer.LayerDepth + 2));
            // When the opening ends the gray view is removed, the UI is shown, and the character
            // appears and speaks before the stamp step starts.
            motionView.PlayOnce(animationAsset.GetRootPrefab(PartsRootName.Opening), Vector3.zero, true, (_go) =>
            {
                grayView.Close();
                UIUtil.TrySetActive(uiLayer, true);
                characterHelper.Show();
                characterHelper.PlayVoice(userLoginBonus.Voice);
                _completion();
            });
        });
        // スタンプ演出
        action.Add(() =>
        {
            // The stamp plays at the content view's local position. It is the last step, so the
            // chain doesn't wait on its callback.
            motionView.PlayOnce(animationAsset.GetRootPrefab(PartsRootName.Stamp), contentViewModel.transform.localPosition, false, (_go) =>
            {
                TouchEventListener touchlistener = ComponentUtil.GetComponent<TouchEventListener>(touchLayer.gameObject);
                // The tap handler is attached only here, after the stamp has finished.
                touchlistener.onClick += OnTouchListener;
                // ボタンを押せるようにする
                UIUtil.TrySetActive(touchLayer, true);
            });
        });
        action.Execute();
    }

    private void UpdateView()
    {
        viewModel.BindEntityToView(assets, userLoginBonus.LoginBonus);
        // The period shows the end date with zero suppression applied.
        UIUtil.TrySetText(period, string.Format(AppLocalization.Dictionary.LoginBonusPeriodFormat, TextUtil.DateTimeFormatYYYYMMddZeroSuppress(userLoginBonus.LoginBonus.EndedOn)));
        // 背景画像
        UIUtil.TrySetTexture(backgroundTexture, assets, userLoginBonus.LoginBonus.BonusBackgroundTextureAssetCode);
        // ボーナス
        var bonus = userLoginBonus.Bonus;
        contentViewModel.BindEntityToView(assets, bonus);
    }

    public void OnTouchListener(GameObject go, Vector2 pos)
    {
        //閲覧時はダイアログを出さない
        if (isPlayAsHistory)
        {
            if (OnFinishReceivedAnimation != null)
            {
                OnFinishReceivedAnimation();
            }
            return;
        }
        var titleFormat = AppLocalization.Dictionary.LoginBonusDialogTitleFormat;
        var message = AppLocalization.Dictionary.LoginBonusDialogMessage;

        if(!string.IsNullOrEmpty(appMessage))
        {
            message = appMessage;
        }

        ContentReceivedDialogView dialog = PresentModalView<ContentReceivedDialogView>(ContentReceivedDialogView.Prefab, true, true);
        var content = userLoginBonus.Bonus;
        dialog.Initialize(assets, content,  titleFormat, message);
        dialog.AddOnCloseDelegate((_layer) =>
        {
            if (OnFinishReceivedAnimation != null)
            {
                OnFinishReceivedAnimation();
            }
        });
    }
}
