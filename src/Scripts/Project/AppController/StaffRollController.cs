/*
 * Plays a credit sequence. Once a confirmation dialog's accept callback runs, it fetches the staff
 * roll from the server and turns its text into stacked labels. It then starts the music, the label
 * scroll, timed still-image cross-fades and timed screen effects together. LoadStaffRoll must
 * finish before StartStaffRoll, because every animation reads staffRollResponse and the scroll
 * duration uses the textHeight built up while the labels are created. After the response's EndTime
 * the screen fades to black and the logo fades in; touching the logo fades out and switches to the
 * chapter list controller. The two still UITexture fields swap roles after each cross-fade, while
 * the depths, start position and scales captured at load stay fixed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GameKit;
using UnityEngine;
using Uween;

public class StaffRollController : AppPrefabController
{
    public class ParameterKey
    {
        public static readonly string StaffRollId = "StaffRollId";
    }

    public static string PrefabDirPath
    {
        get { return "Prefabs/StaffRoll"; }
    }

    public static string PrefabName
    {
        get { return "StaffRollController"; }
    }

    [SerializeField]
    private GameObject staffRollTextPrefab;

    [SerializeField]
    private GameObject staffRollTextLhsPrefab;

    [SerializeField]
    private GameObject staffRollTextRhsPrefab;

    [SerializeField]
    private GameObject staffRollTextParent;

    [SerializeField]
    private UITexture backgroundMaskTexture;

    [SerializeField]
    private UITexture currentStillTexture;

    [SerializeField]
    private UITexture nextStillTexture;

    [SerializeField]
    private ScreenEffectView screenEffectViewPrefab;

    [SerializeField]
    private UIPanel backgroundPanel;

    [SerializeField]
    private UITexture logoTexture;

    private static readonly Regex FontSizeRegex = new Regex(@"\[size=(\d+)\](.*)\[/size\]", RegexOptions.Compiled);

    private static readonly Regex ColonDivisionRegex = new Regex(@"(.*)\|(.*)", RegexOptions.Compiled);

    private static readonly float StillCrossFadeDuration = 2.0f;

    private static readonly float StillZoomInDuration = 10f;

    private int staffRollId;

    private int textHeight;

    private float textSpeed;

    private StaffRollResponse staffRollResponse;

    private int currentStillTextureDepth;

    private int nextStillTextureDepth;

    private Vector3 stillTextureStartPosition;

    private Vector3 stillTextureStartScale;

    private Vector3 stillTextureEndScale;

    private ScreenEffectView screenEffectView;

    private BlackCoverView blackCoverView;

    public override void OnWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
    {
        // Read once here and used only when the dialog callback loads the roll.
        this.staffRollId = controllerParameter.GetValue<int>(ParameterKey.StaffRollId);

        // Instantiate the screen effect view for effects
        if (screenEffectViewPrefab != null)
        {
            screenEffectView = GameObjectUtil.CreateGameObject(screenEffectViewPrefab.gameObject, gameObject).GetComponent<ScreenEffectView>();
        }

        completion.Invoke(ControllerTransitionStatus.Completed);
    }

    public override void OnAppear()
    {
        var title = AppLocalization.Dictionary.StaffRollConfirmTitle;
        // The third argument loads the roll and starts it once the response arrives. The fourth
        // leaves for the chapter list without loading anything.
        ShowDialogView(
            AppLocalization.Dictionary.StaffRollConfirmMessage,
            title,
            () =>
            {
                LoadStaffRoll(staffRollId, () => StartStaffRoll());
            },
            OnEndStaffRoll,
            true,
            false,
            false
        );
    }

    private void LoadStaffRoll(int staffRollId, Action completion)
    {
        var request = new StaffRollRequest(staffRollId);
        CommunicateServer(request, _response =>
        {
            // Stored for the animation methods, which all read it after completion runs.
            this.staffRollResponse = (StaffRollResponse)_response;

            // Load assets
            UIUtil.TrySetTexture(backgroundTexture, staffRollResponse.AssetDictionary, staffRollResponse.BackgroundAssetCode);
            UIUtil.TrySetTexture(backgroundMaskTexture, staffRollResponse.AssetDictionary, staffRollResponse.BackgroundMaskAssetCode);
            // These depths belong to the roles "current" and "next", not to the two objects.
            // SwapTextures reassigns them to whichever texture holds each role.
            currentStillTextureDepth = currentStillTexture.depth;
            nextStillTextureDepth = nextStillTexture.depth;
            stillTextureStartPosition = currentStillTexture.transform.localPosition;
            stillTextureStartScale = currentStillTexture.transform.localScale;
            // The end scale comes from the next texture as laid out in the prefab. Every zoom
            // tween runs from the current texture's start scale to this one.
            stillTextureEndScale = nextStillTexture.transform.localScale;
            var width = backgroundPanel.GetWidth();
            // Shifts the start x left by half of how far the panel is wider than 960. For example,
            // width 1136 gives (1136 - 960) * 0.5 = 88, so x drops by 88; a narrower panel moves
            // it right instead.
            stillTextureStartPosition.x -= (width - 960f) * 0.5f;
            UIUtil.TrySetTexture(logoTexture, staffRollResponse.AssetDictionary, staffRollResponse.LogoAssetCode);

            // Create staff roll texts
            SetStaffRollText(staffRollResponse.Text);
            this.textSpeed = staffRollResponse.TextSpeed;

            completion.Invoke();
        });
    }

    private void SetStaffRollText(string text)
    {
        // Each line becomes one row, including empty lines, which still add vertical spacing at
        // the prefab's font size.
        var rows = text.Split(new char[] { '\n' });
        foreach (var row in rows)
        {
            // The pattern is not anchored, so only the text between [size=N] and [/size] is kept.
            // For "[size=40]Cast[/size]" the row is "Cast" at font size 40.
            var sizeMatch = FontSizeRegex.Match(row);
            if (sizeMatch.Success)
            {
                // Font size specification
                AppendStaffRollRow(sizeMatch.Groups[2].Value, int.Parse(sizeMatch.Groups[1].Value));
            }
            else
            { 
                // No font size specification
                AppendStaffRollRow(row, null);
            }
        }
    }

    private void AppendStaffRollRow(string rowContent, int? fontSize)
    {
        // The greedy first group splits at the last '|'. For example, "Director|A|B" gives the
        // left text "Director|A" and the right text "B".
        var match = ColonDivisionRegex.Match(rowContent);
        if (match.Success)
        {
            // Column separated mode
            var lhsText = InstantiateStaffRollText(this.staffRollTextLhsPrefab, match.Groups[1].Value);
            var rhsText = InstantiateStaffRollText(this.staffRollTextRhsPrefab, match.Groups[2].Value);
            if (fontSize.HasValue)
            {
                lhsText.fontSize = fontSize.Value;
                rhsText.fontSize = fontSize.Value;
            }
            // The row advances by 1.2 times the larger of the two font sizes, rounded. Sizes 30
            // and 24 add 36.
            textHeight += Mathf.RoundToInt(Mathf.Max(lhsText.fontSize, rhsText.fontSize) * 1.2f);
        }
        else
        {
            var text = InstantiateStaffRollText(this.staffRollTextPrefab, rowContent);
            if (fontSize.HasValue)
            {
                text.fontSize = fontSize.Value;
            }
            textHeight += Mathf.RoundToInt(text.fontSize * 1.2f);
        }
    }

    private UILabel InstantiateStaffRollText(GameObject textPrefab, string text)
    {
        // Each label is placed textHeight below the prefab's own y. textHeight grows only after
        // both labels of a row exist, so the two columns share one y.
        var textGameObject = GameObjectUtil.CreateGameObject(textPrefab, this.staffRollTextParent);
        textGameObject.gameObject.SetActive(true);
        textGameObject.transform.localPosition = new Vector3(
            textGameObject.transform.localPosition.x,
            textGameObject.transform.localPosition.y - this.textHeight,
            textGameObject.transform.localPosition.z
        );
        var textLabel = textGameObject.GetComponent<UILabel>();
        UIUtil.TrySetText(textLabel, text);
        return textLabel;
    }

    private void StartStaffRoll()
    {
        // Start BGM
        CommonAudioPlayer.PlayBGM(staffRollResponse.Bgm, 1.0f, false);

        // Start text scroll
        StartTextAnimation();

        // Start still image cross fade
        StartStillAnimation();

        // Play effect
        StartEffectAnimation();

        // Execute chain action
        var actionChain = ActionChainManager.Create(this.gameObject);
        // EndTime is counted from this call, independently of the scroll duration. When it elapses
        // the screen fades to black over one second and then shows the logo.
        actionChain.Wait(staffRollResponse.EndTime);
        actionChain.Add(() =>
        {
            FadeOutScreen(1.0f, ShowLogo);
        });
        actionChain.Execute();
    }

    private void StartTextAnimation()
    {
        // The parent starts 100 below the bottom edge and ends textHeight + 200 above the top
        // edge, so the last row passes off screen. With Screen.height 720 and textHeight 3000,
        // startY is -460 and endY is 3560.
        var startY = - (Screen.height / 2.0f + 100);
        var endY = Screen.height / 2.0f + textHeight + 200;
        // The duration uses only textHeight, not the full travel distance. With textSpeed 100 the
        // example runs 30 seconds over 4020 units, about 134 units per second.
        var duration = textHeight / textSpeed;
        TweenY.Add(this.staffRollTextParent, duration, endY).From(startY);
    }

    private void StartStillAnimation()
    {
        var stills = staffRollResponse.Stills;
        if (stills == null || stills.Count < 1)
        {
            return;
        }

        var actionChain = ActionChainManager.Create(this.gameObject);
        // Each wait is the difference between consecutive StartTime values, so every still fires
        // at its own StartTime from the chain start, as long as the list is in ascending order.
        // StartTimes 0, 5 and 12 give no wait, then 5, then 7.
        for (var i = 0; i < stills.Count; i++)
        {
            // Declared inside the loop, so each queued lambda captures its own still.
            var still = stills[i];
            if (i > 0)
            {
                actionChain.Wait(still.StartTime - stills[i - 1].StartTime);
            }
            else if (still.StartTime > 0)
            {
                actionChain.Wait(still.StartTime);
            }
            actionChain.Add(() => FadeNextStill(still));
        }
        actionChain.Execute();
    }

    private void FadeNextStill(StaffRollStill nextStill)
    {
        // Set current still texture
        currentStillTexture.alpha = 1.0f;

        // Set next still texture
        SetStillTexture(nextStillTexture, nextStill);
        nextStillTexture.alpha = 0.0f;
        // The incoming still restarts at the captured position and scale, then zooms toward the
        // end scale for 10 seconds. The zoom keeps running after the 2-second fade and the swap.
        nextStillTexture.transform.localPosition = stillTextureStartPosition;
        nextStillTexture.transform.localScale = stillTextureStartScale;
        TweenSXYZ.Add(nextStillTexture.gameObject, StillZoomInDuration, stillTextureEndScale);
        nextStillTexture.gameObject.SetActive(true);

        // Fade in next still texture and cross fade
        FadeInTexture(nextStillTexture, StillCrossFadeDuration).Then(() =>
        {
            // Swapping only after the fade makes the faded-in texture current and frees the other
            // texture for the next still.
            SwapTextures();
        });
    }

    private void SwapTextures()
    {
        // Exchange textures once the cross fade has finished
        var temp = this.currentStillTexture;
        this.currentStillTexture = this.nextStillTexture;
        currentStillTexture.depth = currentStillTextureDepth;
        currentStillTexture.alpha = 1.0f;
        this.nextStillTexture = temp;
        nextStillTexture.mainTexture = null;
        nextStillTexture.alpha = 0.0f;
        nextStillTexture.depth = nextStillTextureDepth;
    }

    private Tween FadeInTexture(UITexture target, float duration)
    {
        return GameKit.TweenA.Add(target.gameObject, duration, 1.0f).From(0.0f);
    }

    private void SetStillTexture(UITexture target, StaffRollStill still)
    {
        // The still's asset code must be present in the response's asset dictionary.
        var asset = staffRollResponse.AssetDictionary.Asset(still.AssetCode);
        var texture = asset.GetMainAsset<Texture2D>();
        UIUtil.TrySetTexture(target, texture);
    }

    private void StartEffectAnimation()
    {
        var effects = staffRollResponse.Effects;
        if (effects == null || effects.Count < 1)
        {
            return;
        }

        var actionChain = ActionChainManager.Create(this.gameObject);
        // Uses the same relative-wait scheme as the stills. Each queued step applies the effect's
        // key to the screen effect view created in OnWillAppear.
        for (var i = 0; i < effects.Count; i++)
        {
            var effect = effects[i];
            if (i > 0)
            {
                actionChain.Wait(effect.StartTime - effects[i - 1].StartTime);
            }
            else if (effect.StartTime > 0)
            {
                actionChain.Wait(effect.StartTime);
            }
            actionChain.Add(() =>
            {
                screenEffectView.SetEffect(effect.EffectKey);
            });
        }
        actionChain.Execute();
    }

    private void OnEndStaffRoll()
    {
        AppApplication.SwitchController<StoryChapterMainListController>();
    }

    private void ShowLogo()
    {
        this.logoTexture.gameObject.SetActive(true);
        // The click handler is attached only after the black cover has faded out and closed, so
        // touches during the fade do nothing.
        FadeInScreen(1.0f, () =>
        {
            var eventListener = ComponentUtil.GetComponent<TouchEventListener>(this.logoTexture.gameObject);
            eventListener.onClick += OnTouchLogo;
        });
    }

    private void OnTouchLogo(GameObject go, Vector2 pos)
    {
        FadeOutScreen(2.0f, OnEndStaffRoll);
    }

    private void FadeOutScreen(float duration, Action completion)
    {
        // The names describe the screen, not the cover: this fades a black modal cover in,
        // darkening the screen. The cover is kept in blackCoverView for FadeInScreen.
        this.blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
        this.blackCoverView.FadeIn(duration, completion);
    }

    private void FadeInScreen(float duration, Action completion)
    {
        // Relies on FadeOutScreen having set blackCoverView. The cover is closed before completion
        // runs.
        this.blackCoverView.FadeOut(duration, () =>
        {
            this.blackCoverView.Close();
            completion.Invoke();
        });
    }
}
