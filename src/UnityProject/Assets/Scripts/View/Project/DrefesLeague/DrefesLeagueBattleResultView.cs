/*
 * Plays the animated league result after a battle. A background motion reveals the point gauges
 * and labels, the gained or lost points animate in, and then the gauges move according to whether
 * the league rank stayed, rose or fell. Initialize registers the whole sequence on an
 * ActionChainManager up front and then starts it. Each step that takes a callback invokes it when
 * its SpriteStudio motion or slider tween ends. Three extra SsMotionView layers are added around
 * this view's depth and released in close(). The completion passed to Initialize runs at most
 * once, on the first tap after the tap prompt is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using Uween;
using GameKit;

public class DrefesLeagueBattleResultView : PlainView     {
    /// <summary>
    /// Together with gaugeWidth this sets each gauge tween's duration as gaugeWidth * |change in
    /// fill| / diffGaugeSpeed. A full sweep of 1.0 lasts 475 / 200 = 2.375, and a change of 0.2
    /// lasts 0.475.
    /// </summary>
    static readonly float diffGaugeSpeed = 200;                             //ゲージ変化速度
    static readonly float gaugeWidth = 475;                                 //ゲージ横幅
    /// <summary>
    /// Local position of the league icon motion played on uiMotionView in ShowUI.
    /// </summary>
    static readonly Vector3 leagueIconPosition = new Vector3(-250, 0, 0);   //リーグマークの位置
    
    [SerializeField] private GameObject uiBase;                             //UIのベース
    [SerializeField] private GameObject gotPointLabelBase;                  //獲得ポイントラベルのベース
    [SerializeField] private UILabel gotPointLabel;                         //獲得ポイント
    [SerializeField] private UILabel gotPointSuffixLabel;                   //獲得ポイント接尾辞
    [SerializeField] private UILabel pointLabel;                            //保持ポイントラベル
    [SerializeField] private UILabel maxPointLabel;                         //満タンポイントラベル
    [SerializeField] private UISlider baseGauge;                            //ベースゲージ
    [SerializeField] private UISlider increaseGauge;                        //増加ゲージ
    [SerializeField] private UISlider decreaseGauge;                        //減少ゲージ
    [SerializeField] private UISprite touchScreenSprite;                    //画面タッチを促すスプライト
    [SerializeField] private TouchEventListener touchEventListener;         //画面がタップされたときのイベント
    /// <summary>
    /// The three motion views are created in Initialize at this view's depth -1, +1 and +2. The
    /// background plays behind the gauges, the icon and gained-point motions play just above them,
    /// and the league up/down motions play in front of everything.
    /// </summary>
    SsMotionView backMotionView;                                            //バック用のアニメーションView
    SsMotionView uiMotionView;                                              //UI用のアニメーションView
    SsMotionView frontMotionView;                                           //フロント用のアニメーションView
    DrefesLeagueUser oldDrefesLeagueUser;                                   //バトル前のユーザー情報
    DrefesLeagueUser newDrefesLeagueUser;                                   //バトル後のユーザー情報
    int gotLeaguePoint;                                                     //獲得したポイント
    Unit unit;                                                              //リーダーカードのユニット
    Dictionary<string, Asset> assetDictionary;                              //リーダーカード用のアセット情報
    Action completion;                                                      //アニメーション後の処理
    /// <summary>
    /// Stays null until ShowUI runs. ShowUI's "pause" callback freezes this motion, and only
    /// PlayIconEffectAnimation resumes it, which happens only in the rank-change branches. When the
    /// rank stays the same, the icon motion remains paused.
    /// </summary>
    GameObject iconAnimationObject;                                         //リーグマークのアニメーション(再生終了を遅らせるために保持)
    /// <summary>
    /// Created in Initialize. Every Play method takes its root prefab from it, so none of them can
    /// run before Initialize.
    /// </summary>
    SsAnimationAsset drefesLeagueAnimationAsset;
    
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/DrefesLeague/DrefesLeagueBattleResultView");
        }
    }

    //ゲージの最低値を0.001にする
    float BaseGaugeValue(float value)
    {
        // Values above the floor pass through unchanged, so 0 becomes 0.001 and 0.4 stays 0.4.
        return Mathf.Max(value, 0.001f);
    }

    //内側のシルエットで被らないように1%分削る
    float InnerGaugeValue(float value)
    {
        // The amount removed shrinks as the gauge fills, from 2% at empty to 1% at full. For
        // example, 1 gives 0.99, 0.5 gives 0.5 - 0.015 = 0.485, and 0 gives -0.02, which is
        // clamped to 0.
        return Mathf.Max(value - 0.01f * (2 - value), 0);
    }

    //初期化処理
    public void Initialize(
        DrefesLeagueUser oldDrefesLeagueUser,
        DrefesLeagueUser newDrefesLeagueUser,
        int gotLeaguePoint,
        Unit unit,
        Dictionary<string, Asset> assetDictionary,
        Action completion)
    {
        // The asset is built first because every step registered below reads its prefabs from it.
        drefesLeagueAnimationAsset = new SsAnimationAsset ();
        drefesLeagueAnimationAsset.Initialize (SsAnimationAsset.AnimationPathes.DrefesLeague);

        // These values are read later, when the chained steps and motion callbacks actually run,
        // not while the chain is being built.
        this.oldDrefesLeagueUser = oldDrefesLeagueUser;
        this.newDrefesLeagueUser = newDrefesLeagueUser;
        this.gotLeaguePoint = gotLeaguePoint;
        this.unit = unit;
        this.assetDictionary = assetDictionary;
        this.completion = completion;

        //UIの初期化
        UIUtil.TrySetActive(uiBase, false);
        // Everything stays hidden until the background motion fires its "show_ui" callback, which
        // calls ShowUI.
        UIUtil.TrySetActive(gotPointLabel, false);
        UIUtil.TrySetActive(gotPointSuffixLabel, false);
        UIUtil.TrySetActive(pointLabel, false);
        UIUtil.TrySetActive(maxPointLabel, false);
        UIUtil.TrySetActive(baseGauge, false);
        UIUtil.TrySetActive(increaseGauge, false);
        UIUtil.TrySetActive(decreaseGauge, false);
        UIUtil.TrySetActive(touchScreenSprite, false);

        // Both operands are cast to float so the division does not truncate. For example, 300 /
        // 1000 gives 0.3, so the base gauge starts at 0.3 and the inner gauges start at 0.3 -
        // 0.017 = 0.283.
        var value = (float)oldDrefesLeagueUser.Point / (float)oldDrefesLeagueUser.MaxPoint;
        baseGauge.value = BaseGaugeValue(value);
        increaseGauge.value = InnerGaugeValue(value);
        decreaseGauge.value = InnerGaugeValue(value);

        // Depth -1 puts the background behind this view's gauges, while +1 and +2 put the icon and
        // the league motions above them.
        backMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 1));
        uiMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        frontMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 2));

        //順次アニメーションを再生していく
        var manager = GameKit.ActionChainManager.Create(gameObject);
        // The background step finishes when its motion ends, and ShowUI fires partway through it.
        // The gained-point step then plays over the now visible label.
        manager.Add(PlayBackgroundAnimation);           //背景アニメーション→UI表示
        manager.Add(PlayGotPointAnimation);             //獲得ポイントアニメーション

        //昇級したか
        if (oldDrefesLeagueUser.LeagueRank == newDrefesLeagueUser.LeagueRank)
        {
            // Same rank with a gain: the inner increase gauge fills first, and the outer base
            // gauge, which also drives the number label, catches up after a short wait. The gauge
            // sound started here is stopped by the last step.
            if(gotLeaguePoint > 0)
            {
                manager.Add(_completion => {                                        //ゲージ増加アニメーション
                    // The target is clamped to 0..MaxPoint inside PlayGaugeAnimation. With 800
                    // points, +300 and a max of 1000, the gauge stops at 1000 (full).
                    PlayGaugeAnimation(increaseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp, 1, true);
                });
                // The tap prompt is enabled before the outer gauge has moved, so a tap during the
                // remaining steps already runs the completion.
                manager.Add(ShowTouchScreen);                                       //画面タッチを促す表示

                manager.Wait(0.2f);

                manager.Add(_completion => {                                        //外側のゲージが満たされるアニメーション
                    PlayGaugeAnimation(baseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                });

                manager.Wait(0.2f);

                manager.Add(() => {
                    CommonAudioPlayer.StopSE();
                });
            }
            else if(gotLeaguePoint < 0)
            {
                // A loss reverses the order of the gain case: the outer base gauge and its label
                // drop first, and the inner decrease gauge follows.
                manager.Add(_completion => {                                        //ゲージ減少アニメーション
                    PlayGaugeAnimation(baseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeDown, 1, true);
                });
                manager.Add(ShowTouchScreen);                                       //画面タッチを促す表示

                manager.Wait(0.2f);

                manager.Add(_completion => {                                        //内側のゲージが満たされるアニメーション
                    PlayGaugeAnimation(decreaseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                });

                manager.Wait(0.2f);

                manager.Add(() => {
                    CommonAudioPlayer.StopSE();
                });
            }
            else
            {
                // With no point change, no gauge step is queued. ShowTouchScreen is called
                // directly while the chain is being built, so the tap prompt is live before
                // Execute starts any animation.
                ShowTouchScreen();
            }
        }
        else if (oldDrefesLeagueUser.LeagueRank < newDrefesLeagueUser.LeagueRank)
        {
            //昇級したのでゲージを0->満たまで
            manager.Add(_completion => {                                        //ゲージ増加アニメーション
                // In the old league the gauge fills toward old Point + gained points, clamped to
                // the old MaxPoint. For example, 900 + 300 with a max of 1000 ends full.
                PlayGaugeAnimation(increaseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp, 1, true);
            });
            manager.Add(_completion => {                                        //リーグマークの変化アニメーション
                PlayLeagueUpAnimation(_completion);
                // The gauge sound is stopped as soon as the league-up motion starts. The chain
                // then waits for that motion to end.
                CommonAudioPlayer.StopSE();
            });
            manager.Add(_completion => {                                        //最大ポイントラベルの変更処理
                UIUtil.TrySetText(maxPointLabel, newDrefesLeagueUser.MaxPoint.ToString() + AppLocalization.Dictionary.DrefesLeaguePointSuffix);
                UIUtil.TrySetText(pointLabel, "0");
                // Resumes the icon motion that ShowUI paused, so the icon change plays alongside
                // the gauge reset.
                PlayIconEffectAnimation();                                      //リーグゲージの変更処理
                // Both gauges restart from empty (0.001 outer, 0 inner) and fill against the new
                // league's MaxPoint. For example, a new rank with 200 of 1500 points fills to
                // 0.133.
                baseGauge.value = BaseGaugeValue(0);
                increaseGauge.value = InnerGaugeValue(0);
                PlayGaugeAnimation(increaseGauge, 0, newDrefesLeagueUser.Point, newDrefesLeagueUser.MaxPoint, _completion);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeUp, 1, true);
            });
            manager.Add(ShowTouchScreen);                                       //画面タッチを促す表示

            manager.Wait(0.2f);

            manager.Add(_completion => {                                        //外側のゲージが満たされるアニメーション
                // Going through the base gauge also tweens the point label from 0 to the new
                // Point.
                PlayGaugeAnimation(baseGauge, 0, newDrefesLeagueUser.Point, newDrefesLeagueUser.MaxPoint, _completion);
            });

            manager.Wait(0.2f);

            manager.Add(() => {
                CommonAudioPlayer.StopSE();
            });
        }
        else
        {
            //降級したのでゲージを現在->0まで
            manager.Add(_completion => {                                        //外側のゲージが減るアニメーション
                // The gauge drains toward old Point + the negative change, clamped at 0. When old
                // Point is already 0 the change is zero, the tween takes no time, and so no sound
                // is started.
                PlayGaugeAnimation(baseGauge, oldDrefesLeagueUser.Point, oldDrefesLeagueUser.Point + gotLeaguePoint, oldDrefesLeagueUser.MaxPoint, _completion);
                if(oldDrefesLeagueUser.Point > 0)
                {
                    CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeDown, 1, true);
                }
            });
            manager.Add(_completion => {                                        //リーグマークの変化アニメーション
                PlayLeagueDownAnimation(_completion);
                CommonAudioPlayer.StopSE();
            });
            manager.Add(_completion => {                                        //最大ポイントラベルの変更処理
                // The label now shows how far below full the user sits in the new league. With a
                // new MaxPoint of 1000 and Point of 700, it shows "-300".
                UIUtil.TrySetText(gotPointLabel, "-" + (newDrefesLeagueUser.MaxPoint - newDrefesLeagueUser.Point).ToString());
                UIUtil.TrySetText(maxPointLabel, newDrefesLeagueUser.MaxPoint.ToString() + AppLocalization.Dictionary.DrefesLeaguePointSuffix);
                UIUtil.TrySetText(pointLabel, newDrefesLeagueUser.MaxPoint.ToString());
                PlayIconEffectAnimation();                                      //リーグゲージの変更処理
                // Both gauges start full in the lower league (1 outer, 0.99 inner) and drain from
                // MaxPoint down to the new Point. The point label counts down from the MaxPoint
                // just written to it.
                baseGauge.value = BaseGaugeValue(1);
                decreaseGauge.value = InnerGaugeValue(1);
                PlayGaugeAnimation(baseGauge, newDrefesLeagueUser.MaxPoint, newDrefesLeagueUser.Point, newDrefesLeagueUser.MaxPoint, _completion);
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GaugeDown, 1, true);
            });
            manager.Add(ShowTouchScreen);                                       //画面タッチを促す表示

            manager.Wait(0.2f);

            manager.Add(_completion => {                                        //内側のゲージが減るアニメーション
                // The inner decrease gauge follows the outer one down to the same new Point.
                PlayGaugeAnimation(decreaseGauge, newDrefesLeagueUser.MaxPoint, newDrefesLeagueUser.Point, newDrefesLeagueUser.MaxPoint, _completion);
            });

            manager.Wait(0.2f);

            manager.Add(() => {
                CommonAudioPlayer.StopSE();
            });
        }

        // The calls above only register steps; the sequence starts here.
        manager.Execute();
    }

    //UIを表示
    void ShowUI()
    {
        // Runs from the background motion's "show_ui" callback. The labels show the values from
        // before the battle, and the gauges later tween them toward the new values.
        UIUtil.TrySetText(pointLabel, oldDrefesLeagueUser.Point.ToString());
        UIUtil.TrySetText(maxPointLabel, oldDrefesLeagueUser.MaxPoint.ToString() + AppLocalization.Dictionary.DrefesLeaguePointSuffix);
        UIUtil.TrySetActive(uiBase, true);
        UIUtil.TrySetActive(pointLabel, true);
        UIUtil.TrySetActive(maxPointLabel, true);
        UIUtil.TrySetActive(baseGauge, true);
        
        //獲得か減少かで処理を分ける
        if (gotLeaguePoint > 0)
        {
            // Only the inner gauge for the direction of change is shown. With zero change, neither
            // inner gauge becomes visible.
            UIUtil.TrySetActive(increaseGauge, true);
        }
        else if (gotLeaguePoint < 0)
        {
            UIUtil.TrySetActive(decreaseGauge, true);
        }

        //リーグマークのアニメーションを再生する
        string animationName;
        string deprecatedIcon;
        string toBeIcon;
        // Equal rank also takes the "up" motion. In this motion and in both league motions, the
        // higher rank's texture goes into the "up_icon" slot and the lower rank's into
        // "down_icon".
        if (oldDrefesLeagueUser.LeagueRank <= newDrefesLeagueUser.LeagueRank)
        {
            animationName = AnimationName.IconUp;
            deprecatedIcon = "down_icon";
            toBeIcon = "up_icon";
        }
        else
        {
            animationName = AnimationName.IconDown;
            deprecatedIcon = "up_icon";
            toBeIcon = "down_icon";
        }
        
        var rootPrefab = drefesLeagueAnimationAsset.GetRootPrefab (animationName);
        // The last argument is false here, while the gained-point and league motions pass true.
        // Only the "pause" callback below is bound to this motion.
        iconAnimationObject = uiMotionView.PlayOnce(rootPrefab, leagueIconPosition, false);

        var callbackMap = new Dictionary<string, Action>();
        callbackMap.Add(CallbackKey.Pause, () =>
        {
            iconAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPause(true);
        });
        SsMotionUtil.SetCallBack(iconAnimationObject, callbackMap);
        var root = iconAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();

        //リーグアイコンのDeprecatedを設定
        Texture2D texture = oldDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, deprecatedIcon, texture);

        //リーグアイコンのToBeを設定
        Texture2D texture2 = newDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, toBeIcon, texture2);

    }

    //獲得ポイント表示アニメーション
    void PlayGotPointAnimation(Action compeltion)
    {
        // Zero gives "+0". A negative value is negated so that -120 becomes "-120", with a single
        // minus sign.
        string gotPointString = "+0";
        if(gotLeaguePoint >= 0)
        {
            gotPointString = "+" + gotLeaguePoint.ToString();
        }
        else
        {
            gotPointString = "-" + (-1 * gotLeaguePoint).ToString();
        }

        UIUtil.TrySetText(gotPointLabel, gotPointString);
        UIUtil.TrySetActive(gotPointLabel, true);
        UIUtil.TrySetActive(gotPointSuffixLabel, true);

        // The labels start invisible and white. The motion callbacks then raise alpha to 0.6 and
        // then 1 (with a 1.2 scale pop), and finally step the color darker while easing the scale
        // back to 1.
        gotPointLabel.alpha = 0;
        gotPointLabel.color = Color.white;
        gotPointSuffixLabel.alpha = 0;
        gotPointSuffixLabel.color = Color.white;

        var rootPrefab = drefesLeagueAnimationAsset.GetRootPrefab (AnimationName.GotPoint);
        // The label's world position is expressed in this view's local space so the motion plays
        // over the label. The chain continues when the motion ends.
        var motionObject = uiMotionView.PlayOnce(rootPrefab, transform.InverseTransformPoint(gotPointLabel.transform.position), true, _go => {
            compeltion();
        });

        var callbackMap = new Dictionary<string, Action>();
        callbackMap.Add(CallbackKey.ChangeColor1, () =>
        {
            gotPointLabel.alpha = 0.6f;
            gotPointSuffixLabel.alpha = 0.6f;
        });
        callbackMap.Add(CallbackKey.ChangeColor2, () =>
        {
            gotPointLabel.alpha = 1f;
            gotPointSuffixLabel.alpha = 1f;
            gotPointLabelBase.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        });
        callbackMap.Add(CallbackKey.ChangeColor3, () =>
        {
            var color = new Color(75f / 255f, 112f / 255f, 150f / 255f);
            gotPointLabel.color = color;
            gotPointSuffixLabel.color = color;
            gotPointLabelBase.transform.localScale = new Vector3(1.06f, 1.06f, 1);
        });
        callbackMap.Add(CallbackKey.ChangeColor4, () =>
        {
            var color = new Color(22f / 255f, 69f / 255f, 117f / 255f);
            gotPointLabel.color = color;
            gotPointSuffixLabel.color = color;
            gotPointLabelBase.transform.localScale = Vector3.one;
        });

        SsMotionUtil.SetCallBack(motionObject, callbackMap);

        // A gain and a loss each play their own sound, and zero plays none.
        if (gotLeaguePoint > 0)
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RoadFillShort);
        }
        else if (gotLeaguePoint < 0)
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.DownPoint);
        }
    }

    //バックのアニメーションを再生する
    void PlayBackgroundAnimation(Action completion)
    {
        var rootPrefab = drefesLeagueAnimationAsset.GetRootPrefab (AnimationName.Background);
        // The chain continues only when this motion ends, while the UI appears earlier through the
        // "show_ui" callback.
        var motionObject = backMotionView.PlayOnce(rootPrefab, Vector3.zero, false, _go => {
            completion();
        });

        var callbackMap = new Dictionary<string, Action>();
        callbackMap.Add(CallbackKey.ShowUI, () =>
        {
            ShowUI();
        });
        SsMotionUtil.SetCallBack(motionObject, callbackMap);

        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
    }
    
    //ゲージのアニメーションを再生する
    void PlayGaugeAnimation(UISlider targetGauge, int pointFrom, int pointTo, int maxPoint, Action completion)
    {
        //最大と最小に調整
        pointTo = Math.Min(Math.Max(pointTo, 0), maxPoint);

        //値の割合を計算
        float from = (float)pointFrom / (float)maxPoint;
        // Only pointTo is clamped. For example, from 800 to 1100 with a max of 1000 gives to =
        // 1.0, from = 0.8, a change of 0.2 and a duration of 475 * 0.2 / 200 = 0.475.
        float to = (float)pointTo / (float)maxPoint;

        //差分を計算
        float diff = Mathf.Abs(to - from);

        //差分を正規化
        float diffGaugeDuration = gaugeWidth * diff / diffGaugeSpeed;

        // Only the base gauge drives the point label, tweening an integer from pointFrom to the
        // clamped pointTo over the same duration. The inner gauges get the slightly smaller
        // InnerGaugeValue fill.
        if (targetGauge == baseGauge)
        {
            //ラベルアニメーション
            TweenLabelIntValue.Add(pointLabel.gameObject, diffGaugeDuration, pointTo).From(pointFrom);

            from = BaseGaugeValue(from);
            to = BaseGaugeValue(to);
        }
        else
        {
            from = InnerGaugeValue(from);
            to = InnerGaugeValue(to);
        }

        // The slider is set to the start value first, so the tween begins from pointFrom even if
        // the slider currently shows something else.
        targetGauge.value = from;
        // The chain's callback runs when the fill tween ends. Equal start and end values give a
        // zero duration.
        GameKit.TweenFillSlider.Add(targetGauge.gameObject, diffGaugeDuration, to).Then(() => completion());
    }
    
    //リーグアップアニメーションを再生する
    void PlayLeagueUpAnimation(Action completion)
    {
        // This plays on the front layer, and the chain continues when the motion ends. Its
        // callbacks play two sound effects and the leader's win voice.
        var rootPrefab = drefesLeagueAnimationAsset.GetRootPrefab (AnimationName.LeagueUp);
        var motionObject = frontMotionView.PlayOnce(rootPrefab, Vector3.zero, true, _go => {
            completion();
        });

        var callbackMap = new Dictionary<string, Action>();
        callbackMap.Add(CallbackKey.SE1, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill2);
        });
        callbackMap.Add(CallbackKey.SE2, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
        });
        callbackMap.Add(CallbackKey.Voice1, () =>
        {
            // No voice plays when there is no unit or the leader card has no win voice asset code.
            if (unit != null && unit.LeaderUserCard.WinVoiceAssetCode2 != null)
            {
                GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                    unit.LeaderUserCard.CardId.ToString(),
                    unit.LeaderUserCard.WinVoiceAssetCode2,
                    AudioPlayService.AudioLayerType.Voice,
                    false);
            }
        });
        SsMotionUtil.SetCallBack(motionObject, callbackMap);

        var root = motionObject.GetComponentInChildren<Script_SpriteStudio_Root>();

        //リーグアイコンのDeprecatedを設定
        Texture2D texture = oldDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, "down_icon", texture);

        //リーグアイコンのToBeを設定
        Texture2D texture2 = newDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, "up_icon", texture2);
    }

    //リーグダウンアニメーションを再生する
    void PlayLeagueDownAnimation(Action completion)
    {
        // The icon slots are filled the other way round from the league-up motion: the new, lower
        // rank goes into "down_icon" and the old, higher rank into "up_icon".
        var rootPrefab = drefesLeagueAnimationAsset.GetRootPrefab (AnimationName.LeagueDown);
        var motionObject = frontMotionView.PlayOnce(rootPrefab, Vector3.zero, true, _go => {
            completion();
        });

        var callbackMap = new Dictionary<string, Action>();
        callbackMap.Add(CallbackKey.SE1, () =>
        {
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LeagueDown);
        });
        callbackMap.Add(CallbackKey.Voice1, () =>
        {
            // No voice plays when there is no unit or the leader card has no lose voice asset
            // code.
            if (unit != null && unit.LeaderUserCard.LoseVoiceAssetCode2 != null)
            {
                GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(
                    unit.LeaderUserCard.CardId.ToString(),
                    unit.LeaderUserCard.LoseVoiceAssetCode2, 
                    AudioPlayService.AudioLayerType.Voice, 
                    false);
            }
        });
        SsMotionUtil.SetCallBack(motionObject, callbackMap);

        var root = motionObject.GetComponentInChildren<Script_SpriteStudio_Root>();

        //リーグアイコンのDeprecatedを設定
        Texture2D texture = newDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, "down_icon", texture);

        //リーグアイコンのToBeを設定
        Texture2D texture2 = oldDrefesLeagueUser.LoadLeagueRankIconTexture();
        SsMotionUtil.SetMaterialTexture(root, "up_icon", texture2);
    }

    //リーグアイコンのエフェクトアニメーションを再生する
    void PlayIconEffectAnimation()
    {
        // The null check covers calls made before ShowUI has created the icon motion.
        if (iconAnimationObject != null)
        {
            iconAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>().AnimationPause(false);
        }
    }

    //画面タッチを促す表示
    void ShowTouchScreen()
    {
        UIUtil.TrySetActive(touchScreenSprite, true);

        // The handler clears itself before calling OnTouchScreen, so later taps do nothing.
        touchEventListener.onClick = (_go, _position) => {
            touchEventListener.onClick = null;
            OnTouchScreen();
        };
    }

    //画面タッチ時の処理
    public void OnTouchScreen()
    {
        // Clearing completion after running it means that direct calls to this public method also
        // run it at most once.
        if(completion != null)
        {
            completion();
            completion = null;
        }
    }

    //終了処理
    protected override void close()
    {
        // Releases the three motion views added in Initialize. Because each reference is nulled, a
        // second call closes nothing again.
        if(backMotionView != null)
        {
            backMotionView.Close();
            backMotionView = null;
        }
        if (uiMotionView != null)
        {
            uiMotionView.Close();
            uiMotionView = null;
        }
        if (frontMotionView != null)
        {
            frontMotionView.Close();
            frontMotionView = null;
        }
    }

    /// <summary>
    /// Names of the motions looked up through drefesLeagueAnimationAsset.GetRootPrefab.
    /// </summary>
    static class AnimationName
    {
        public static readonly string Background = "background";
        public static readonly string IconUp = "icon_up";
        public static readonly string IconDown = "icon_down";
        public static readonly string LeagueUp = "league_up";
        public static readonly string LeagueDown = "league_down";
        public static readonly string GotPoint = "got_point";
    }

    /// <summary>
    /// Keys passed to SsMotionUtil.SetCallBack to bind actions to points within each motion.
    /// </summary>
    static class CallbackKey
    {
        public static readonly string ShowUI = "show_ui";
        public static readonly string Pause = "pause";
        public static readonly string ChangeColor1 = "change_color1";
        public static readonly string ChangeColor2 = "change_color2";
        public static readonly string ChangeColor3 = "change_color3";
        public static readonly string ChangeColor4 = "change_color4";
        public static readonly string SE1 = "se1";
        public static readonly string SE2 = "se2";
        public static readonly string Voice1 = "voice1";
    }
}
