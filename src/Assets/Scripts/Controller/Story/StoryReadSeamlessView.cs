/*
 * Asks whether auto-play should continue through the following stories. Both buttons and Close go
 * through Select, which clears both callbacks, closes the view once and then runs the chosen
 * callback. Closing without choosing counts as the single-story choice.
 */
using System;
using UnityEngine;

/// <summary>
/// オート再生の開始時に、続きのストーリーもシームレスに自動再生するかを選ぶ
/// </summary>
public class StoryReadSeamlessView : TweenView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject>("Prefabs/Story/StoryReadSeamlessView"); }
    }

    private Action onSeamless;
    private Action onSingle;
    private bool isClosed;

    /// <summary>
    /// onSeamless: 続けて自動再生する / onSingle: このストーリーだけ自動再生する
    /// </summary>
    public void Initialize(Action onSeamless, Action onSingle)
    {
        this.onSeamless = onSeamless;
        this.onSingle = onSingle;
    }

    public void OnClickSeamless()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
        Select(true);
    }

    public void OnClickSingle()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
        Select(false);
    }

    /// <summary>
    /// 選ばずに閉じた時はこのストーリーだけ
    /// </summary>
    public override void Close()
    {
        Select(false);
    }

    private void Select(bool isSeamless)
    {
        var action = isSeamless ? onSeamless : onSingle;
        // Clearing both callbacks before the closed check means only the first of the buttons and
        // Close runs a callback.
        onSeamless = null;
        onSingle = null;
        if (isClosed)
        {
            return;
        }
        isClosed = true;
        // base.Close is called because this class's own Close would route back into Select.
        base.Close();
        if (action != null)
        {
            action();
        }
    }
}
