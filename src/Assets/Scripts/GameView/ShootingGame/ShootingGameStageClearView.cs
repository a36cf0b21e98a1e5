/*
 * Shows the stage clear screen: a total score count-up, a clear sound followed by voice lines, an
 * optional high score animation, and a touch area enabled only after the clear sound finishes. The
 * animation view is created only when an animation asset code is given, and close shuts it down.
 * The onTouchScreen action fires at most once.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ShootingGameStageClearView : PlainView
{
    /// <summary>
    /// アニメーションのパーツ名.
    /// </summary>
    private class PartsRootName
    {
        public static readonly string BgStar = "highscore_bgstar";
        public static readonly string Blink = "highscore_blink";
        public static readonly string Popup = "highscore_popup";
    }

    [SerializeField]
    ShootingGameScoreView totalScoreView;

    [SerializeField]
    GameObject touchScreen;

    SsMotionView animationView;

    SsAnimationAsset animationAsset;

    /// <summary>
    /// Gets the prefab.
    /// </summary>
    /// <value>The prefab.</value>
    public static GameObject Prefab
    {
        get {
            return Resources.Load<GameObject>("Prefabs/ShootingGame/ShootingGameStageClearView");
        }
    }

    /// <summary>
    /// 初期化する.
    /// </summary>
    /// <param name="stage">Stage.</param>
    /// <param name="ship">Ship.</param>
    /// <param name="totalScore">Total score.</param>
    /// <param name="breakHighScore">If set to <c>true</c> break high score.</param>
    /// <param name="animationAssetCode">Animation asset code.</param>
    /// <param name="assetDictionary">Asset dictionary.</param>
    /// <param name="onTouchScreen">On touch screen.</param>
    public void Initialize(ShootingGameStage stage, ShootingGameShip ship, int totalScore, bool breakHighScore,
                           string animationAssetCode, Dictionary<string, Asset> assetDictionary, Action onTouchScreen)
    {
        // The touch area stays hidden until the clear sound's completion callback, so the player
        // cannot leave before the voices are queued.
        UIUtil.TrySetActive(touchScreen, false);

        if (!string.IsNullOrEmpty(animationAssetCode)) {
            // Placed one depth below this view, so the high score animation plays behind it.
            this.animationView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(this.Layer.LayerDepth - 1));
            this.animationAsset = new SsAnimationAsset();
            this.animationAsset.Initialize(assetDictionary.Asset(animationAssetCode));
        }

        // The count-up time is the score divided by 1000, capped at 2: a score of 1500 gives 1.5
        // and a score of 5000 gives 2.0.
        float timeArg = ((float)totalScore) / 1000.0f;
        if (2.0f <= timeArg) {
            timeArg = 2.0f;
        }

        this.totalScoreView.SetTween(timeArg, totalScore, null);
        SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.Play(stage.SeClearAssetCode, AudioPlayService.AudioLayerType.SE, delegate() {
            // Voices are queued in order: the ship's clear voice, then the high score voice only
            // when breakHighScore is true, then the stage's boss clear voice.
            var playList = SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.CreatePlayList();
            playList.Add(new ShootingGameAudioPlayer.PlayInfo(ship.VoiceClearAssetCode, AudioPlayService.AudioLayerType.Voice));
            if (breakHighScore == true) {
                playList.Add(new ShootingGameAudioPlayer.PlayInfo(ship.VoiceBreakHighScoreAssetCode, AudioPlayService.AudioLayerType.Voice));
                this.PlayBreakHighScoreAnimation();
            }
            playList.Add(new ShootingGameAudioPlayer.PlayInfo(stage.VoiceBossClearAssetCode, AudioPlayService.AudioLayerType.Voice));
            SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.Play(playList, null);
            UIUtil.TrySetActive(this.touchScreen, true);

            TouchEventListener listener = touchScreen.AddMissingComponent<TouchEventListener>();
            // The action is cleared after its first call, so further clicks do nothing.
            listener.onClick += (GameObject _go, UnityEngine.Vector2 _pos) => {
                if (onTouchScreen != null) {
                    onTouchScreen();
                    onTouchScreen = null;
                }
            };
        });
    }

    /// <summary>
    /// ハイスコア更新アニメーション.
    /// </summary>
    void PlayBreakHighScoreAnimation()
    {
        // Without an animation asset code no view or asset exists, so the high score animation is
        // skipped.
        if (this.animationView == null || this.animationAsset == null) {
            return;
        }

        ActionChainManager actionChainManager = ActionChainManager.Create(gameObject);
        // The popup plays once and signals its completion; only then does the chain start the
        // looping blink and the one-shot star background.
        actionChainManager.Add((Action _completion) => {
            Script_SpriteStudio_Root prefab = this.animationAsset.GetRootPrefab(PartsRootName.Popup);
            this.animationView.PlayOnce(prefab, Vector3.zero, true, delegate(GameObject _go) {
                _completion();
            });
        });
        actionChainManager.Add(() => {
            Script_SpriteStudio_Root blinkPrefab = this.animationAsset.GetRootPrefab(PartsRootName.Blink);
            this.animationView.PlayLoop(blinkPrefab, Vector3.zero);
            Script_SpriteStudio_Root bgStarPrefab = this.animationAsset.GetRootPrefab(PartsRootName.BgStar);
            this.animationView.PlayOnce(bgStarPrefab, Vector3.zero, false, null);
        });
        actionChainManager.Execute();
    }

    protected override void close()
    {
        // The motion view was added to the parent controller separately, so it is closed here
        // along with this view.
        if (this.animationView != null) {
            this.animationView.Close();
        }
    }
}
