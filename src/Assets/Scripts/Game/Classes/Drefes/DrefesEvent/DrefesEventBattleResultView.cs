/*
 * Runs the result sequence after a battle. A background SpriteStudio animation plays first. When
 * it reaches its "show_got_point" key, a number slot counts up the points and the point label pops
 * in. Confetti follows on a win, then the matching-score label is revealed. Last, a touch overlay
 * appears and its first tap invokes the completion callback. Initialize must come first: it stores
 * the results, hides every label and the overlay, loads the animation asset and adds two motion
 * views, one layer depth below this view and one above it. All the shown animations play on the
 * lower view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrefesEventBattleResultView : PlainView
{
    [SerializeField]
    private UILabel gotPointLabel;

    [SerializeField]
    private UILabel gotMatchingScoreLabel;

    [SerializeField]
    private UILabel gotMatchingScoreLabelPlus;

    [SerializeField]
    private UILabel gotMatchingScoreLabelMinus;

    [SerializeField]
    private TouchEventListener touchEventListener;

    [SerializeField]
    private UISprite touchScreen;

    [SerializeField]
    private ScreenEffect confettiEffectPrefab;

    /// <summary>
    /// Motion view at this view's layer depth minus one; the background, slot and label pop
    /// animations are played on it.
    /// </summary>
    private SsMotionView ssMotionView1;

    private SsMotionView ssMotionView2;

    /// <summary>
    /// Decides whether confetti is shown once the point animation has finished.
    /// </summary>
    private bool win;

    /// <summary>
    /// Value shown by the slot and the point label; its digit count also shifts where the slot
    /// starts.
    /// </summary>
    private int gotPoint;

    /// <summary>
    /// Its sign picks the plus or minus label, and its magnitude is the number shown.
    /// </summary>
    private int gotMatchingScore;

    /// <summary>
    /// Invoked from OnTouchScreen, which runs on the player's tap at the end of the sequence.
    /// </summary>
    private Action completion;

    /// <summary>
    /// Parent that the confetti object is moved under after it is created.
    /// </summary>
    private GameObject screenEffectBase;

    /// <summary>
    /// Created anew in each Initialize; it supplies the root prefab for every animation in this
    /// view.
    /// </summary>
    private SsAnimationAsset drefesEventAnimationAsset;

    /// <summary>
    /// Loads from Resources on each access; the result is not cached.
    /// </summary>
    public static GameObject Prefab
    {
        get
        {
            return Resources.Load<GameObject>("Prefabs/DrefesEvent/DrefesEventBattleResultView");
        }
    }

    public void Initialize(bool win, int gotPoint, int gotMatchingScore, GameObject screenEffectBase, Action completion)
    {
        this.win = win;
        this.gotPoint = gotPoint;
        this.gotMatchingScore = gotMatchingScore;
        this.screenEffectBase = screenEffectBase;
        this.completion = completion;
        // Everything starts hidden and each piece is shown at its own step. The tap handler is
        // attached only in the final step, so the completion cannot run early from a tap.
        GameKit.UIUtil.TrySetActive(gotPointLabel, false);
        GameKit.UIUtil.TrySetActive(gotMatchingScoreLabel, false);
        GameKit.UIUtil.TrySetActive(gotMatchingScoreLabelPlus, false);
        GameKit.UIUtil.TrySetActive(gotMatchingScoreLabelMinus, false);
        GameKit.UIUtil.TrySetActive(touchScreen, false);
        drefesEventAnimationAsset = new SsAnimationAsset();
        drefesEventAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.DrefesEvent);
        ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth - 1));
        ssMotionView2 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        Script_SpriteStudio_Root rootPrefab = drefesEventAnimationAsset.GetRootPrefab(AnimationName.Background);
        // The empty completion delegate means the background's end drives nothing; the sequence is
        // advanced by the keyed callback registered below.
        GameObject gameObject = ssMotionView1.PlayOnce(rootPrefab, Vector3.zero, false, delegate
        {
        });
        // Order once the key fires: slot count and point pop, then confetti if won, a 0.3 s wait,
        // the matching-score reveal, another 0.3 s wait, and finally the touch overlay with its
        // tap handler.
        Dictionary<string, Action> achievedCallbacks = new Dictionary<string, Action>
        {
            {
                CallbackKey.ShowGotPoint,
                delegate
                {
                    PlayGotPointAnimation(delegate
                    {
                        if (win)
                        {
                            ShowConfettiEffect();
                        }
                        GameKit.ActionChainManager actionChainManager = GameKit.ActionChainManager.Create(base.gameObject);
                        actionChainManager.Wait(0.3f);
                        actionChainManager.Add(PlayMatchingScoreAnimation);
                        actionChainManager.Wait(0.3f);
                        actionChainManager.Add(delegate
                        {
                            GameKit.UIUtil.TrySetActive(touchScreen, true);
                            // The handler clears itself before calling OnTouchScreen, so a second
                            // tap does not run the completion again.
                            touchEventListener.onClick = delegate
                            {
                                touchEventListener.onClick = null;
                                OnTouchScreen();
                            };
                        });
                        actionChainManager.Execute();
                    });
                }
            }
        };
        SsMotionUtil.SetCallBack(gameObject, achievedCallbacks);
        // This sound plays as the background starts, not when the keyed callback fires.
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
    }

    /// <summary>
    /// Instantiates the confetti under this object, sets its camera depth to one above this layer,
    /// then reparents it under screenEffectBase. Being public, it can also be called outside the
    /// sequence.
    /// </summary>
    public void ShowConfettiEffect()
    {
        ScreenEffect component = GameKit.GameObjectUtil.CreateGameObject(confettiEffectPrefab.gameObject, base.gameObject).GetComponent<ScreenEffect>();
        component.UpdateCameraDepth(Layer.LayerDepth + 1, Layer.LayerDepth + 1);
        GameKit.GameObjectUtil.BelongToParentGameObject(component.gameObject, screenEffectBase);
    }

    /// <summary>
    /// Shifts the slot by 22 on x for each digit beyond the first. For example, 1234 gives
    /// floor(log10 1234) = 3, so x = 66, and 5 gives 0. Values of 1 or less, including zero and
    /// negatives, return zero before Log10 is reached.
    /// </summary>
    private Vector3 NumberSlotAnimationPositionDiff()
    {
        if (gotPoint <= 1)
        {
            return Vector3.zero;
        }
        return new Vector3(Mathf.FloorToInt(Mathf.Log10(gotPoint)) * 22, 0f, 0f);
    }

    /// <summary>
    /// Adds the NumberSlot component if it is missing, or reuses it, and starts it at the label
    /// position plus the digit shift. When the slot finishes, the label pops in through five keyed
    /// colour and Y-scale steps. The text is set and the label activated as the pop starts, and
    /// completion is invoked straight away rather than after the pop ends.
    /// </summary>
    private void PlayGotPointAnimation(Action completion)
    {
        Script_SpriteStudio_Root rootPrefab = drefesEventAnimationAsset.GetRootPrefab(AnimationName.Slot);
        NumberSlot numberSlot = NGUITools.AddMissingComponent<NumberSlot>(base.gameObject);
        numberSlot.Initialize(rootPrefab, ssMotionView1, gotPointLabel.transform.localPosition + NumberSlotAnimationPositionDiff(), new Vector3(-45f, 0f, 0f), gotPoint, delegate
        {
            gotPointLabel.color = Color.white;
            // A Y scale of zero keeps the active label invisible until the first colour key
            // stretches it to 0.54. The keys then go to 0.97, 1.2 and 1.1, and settle at 1.
            gotPointLabel.transform.localScale = new Vector3(1f, 0f, 1f);
            Script_SpriteStudio_Root rootPrefab2 = drefesEventAnimationAsset.GetRootPrefab(AnimationName.GotPoint);
            GameObject animationGameObject = ssMotionView1.PlayOnce(rootPrefab2, gotPointLabel.transform.localPosition, false, delegate
            {
            });
            Dictionary<string, Action> achievedCallbacks = new Dictionary<string, Action>
            {
                {
                    CallbackKey.ChangeColor1,
                    delegate
                    {
                        gotPointLabel.color = new Color(0.7607843f, 0.9372549f, 0.9843137f);
                        gotPointLabel.transform.localScale = new Vector3(1f, 0.54f, 1f);
                    }
                },
                {
                    CallbackKey.ChangeColor2,
                    delegate
                    {
                        gotPointLabel.color = new Color(0.5254902f, 0.8745098f, 0.96862745f);
                        gotPointLabel.transform.localScale = new Vector3(1f, 0.97f, 1f);
                    }
                },
                {
                    CallbackKey.ChangeColor3,
                    delegate
                    {
                        gotPointLabel.color = new Color(0.3137255f, 0.8156863f, 0.95686275f);
                        gotPointLabel.transform.localScale = new Vector3(1f, 1.2f, 1f);
                    }
                },
                {
                    CallbackKey.ChangeColor4,
                    delegate
                    {
                        gotPointLabel.color = new Color(0.12156863f, 0.7647059f, 0.94509804f);
                        gotPointLabel.transform.localScale = new Vector3(1f, 1.1f, 1f);
                    }
                },
                {
                    CallbackKey.ChangeColor5,
                    delegate
                    {
                        gotPointLabel.color = new Color(0f, 0.73333335f, 0.9372549f);
                        gotPointLabel.transform.localScale = new Vector3(1f, 1f, 1f);
                    }
                }
            };
            SsMotionUtil.SetCallBack(animationGameObject, achievedCallbacks);
            GameKit.UIUtil.TrySetText(gotPointLabel, TextUtil.NumberFormat(gotPoint));
            GameKit.UIUtil.TrySetActive(gotPointLabel, true);
            CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RingEcho);
            // Because this runs right after the pop starts, the confetti and the first 0.3 s wait
            // overlap the pop animation.
            completion();
        });
    }

    /// <summary>
    /// Uses the same pop animation at the matching-score label's position. The first three keys
    /// change only the scale. Colour changes only at keys 4 and 5, and the plus and minus labels
    /// copy the main label's colour each time but not its scale.
    /// </summary>
    private void PlayMatchingScoreAnimation()
    {
        gotMatchingScoreLabel.color = Color.white;
        gotMatchingScoreLabelPlus.color = gotMatchingScoreLabel.color;
        gotMatchingScoreLabelMinus.color = gotMatchingScoreLabel.color;
        gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 0f, 1f);
        Script_SpriteStudio_Root rootPrefab = drefesEventAnimationAsset.GetRootPrefab(AnimationName.GotPoint);
        GameObject animationGameObject = ssMotionView1.PlayOnce(rootPrefab, gotMatchingScoreLabel.transform.localPosition, false, delegate
        {
        });
        Dictionary<string, Action> achievedCallbacks = new Dictionary<string, Action>
        {
            {
                CallbackKey.ChangeColor1,
                delegate
                {
                    gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 0.54f, 1f);
                }
            },
            {
                CallbackKey.ChangeColor2,
                delegate
                {
                    gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 0.97f, 1f);
                }
            },
            {
                CallbackKey.ChangeColor3,
                delegate
                {
                    gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 1.2f, 1f);
                }
            },
            {
                CallbackKey.ChangeColor4,
                delegate
                {
                    gotMatchingScoreLabel.color = new Color(0.12156863f, 0.7647059f, 0.94509804f);
                    gotMatchingScoreLabelPlus.color = gotMatchingScoreLabel.color;
                    gotMatchingScoreLabelMinus.color = gotMatchingScoreLabel.color;
                    gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 1.1f, 1f);
                }
            },
            {
                CallbackKey.ChangeColor5,
                delegate
                {
                    gotMatchingScoreLabel.color = new Color(0f, 0.73333335f, 0.9372549f);
                    gotMatchingScoreLabelPlus.color = gotMatchingScoreLabel.color;
                    gotMatchingScoreLabelMinus.color = gotMatchingScoreLabel.color;
                    gotMatchingScoreLabel.transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
        };
        SsMotionUtil.SetCallBack(animationGameObject, achievedCallbacks);
        // The magnitude is shown without a sign; for example, -15 shows "15" with the minus label.
        // Zero counts as non-negative and gets the plus label.
        GameKit.UIUtil.TrySetText(gotMatchingScoreLabel, TextUtil.NumberFormat(Math.Abs(gotMatchingScore)));
        GameKit.UIUtil.TrySetActive(gotMatchingScoreLabel, true);
        if (gotMatchingScore >= 0)
        {
            GameKit.UIUtil.TrySetActive(gotMatchingScoreLabelPlus, true);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(gotMatchingScoreLabelMinus, true);
        }
    }

    /// <summary>
    /// Does nothing if no completion was given.
    /// </summary>
    public void OnTouchScreen()
    {
        if (completion != null)
        {
            completion();
        }
    }

    /// <summary>
    /// Names passed to GetRootPrefab to pick animations from the loaded asset.
    /// </summary>
    private static class AnimationName
    {
        public static readonly string Background = "background";

        public static readonly string GotPoint = "got_point";

        public static readonly string Slot = "mov_slot";
    }

    /// <summary>
    /// Keys that SsMotionUtil.SetCallBack matches against callback points in the played animations.
    /// </summary>
    private static class CallbackKey
    {
        public static readonly string StartSlot = "start_slot";

        public static readonly string ShowGotPoint = "show_got_point";

        public static readonly string ShowMatchingScore = "show_matching_score";

        public static readonly string ChangeColor1 = "change_color1";

        public static readonly string ChangeColor2 = "change_color2";

        public static readonly string ChangeColor3 = "change_color3";

        public static readonly string ChangeColor4 = "change_color4";

        public static readonly string ChangeColor5 = "change_color5";
    }
}
