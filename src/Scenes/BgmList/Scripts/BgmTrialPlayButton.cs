/*
 * Shows either play or stop controls for one BGM row, depending on whether that row's BGM asset is
 * playing on the BGM layer of the audio service. Update polls the service every frame and switches
 * the mode only when the result changes. Initialize stores the Bgm and both click callbacks, then
 * applies the current mode once. The click handlers only pass the stored Bgm to those callbacks
 * and never change the mode themselves, so the controls follow actual playback on a later frame.
 */
using System;
using UnityEngine;

public class BgmTrialPlayButton : MonoBehaviour
{
    private enum ButtonMode
    {
        Play,
        Stop
    }

    [SerializeField]
    UIButton playButton;
    [SerializeField]
    UIButton stopButton;
    [SerializeField]
    GameObject playStateRoot;
    [SerializeField]
    GameObject stopStateRoot;

    public Bgm Bgm { get; private set; }

    Action<Bgm> onPlay;
    Action<Bgm> onStop;

    /// <summary>
    /// Starts as Play, so Initialize shows the play controls before Update has checked playback.
    /// </summary>
    ButtonMode currentButtonMode = ButtonMode.Play;

    void Update()
    {
        // Until Initialize sets Bgm, playback is not polled and the controls stay as they are.
        if (Bgm == null)
        {
            return;
        }

        var targetMode = ButtonMode.Play;
        var bgmAssetCode = Bgm.BgmAssetCode;
        var audioService = GameKit.Service<AudioPlayService>.SharedInstance;
        var audioLayerType = AudioPlayService.AudioLayerType.BGM;
        if (audioService.IsPlaying(audioLayerType, bgmAssetCode, false))
        {
            targetMode = ButtonMode.Stop;
        }

        // GameObjects are toggled only when the mode actually changes, not on every frame.
        if (targetMode != currentButtonMode)
        {
            ChangeButtonMode(targetMode);
        }
    }

    public void Initialize(Bgm bgm, Action<Bgm> onPlay, Action<Bgm> onStop)
    {
        Bgm = bgm;
        this.onPlay = onPlay;
        this.onStop = onStop;
        ChangeButtonMode(currentButtonMode);
    }

    void ChangeButtonMode(ButtonMode buttonMode)
    {
        currentButtonMode = buttonMode;

        // All four objects are hidden first, so only the pair for the chosen mode ends up active.
        GameKit.UIUtil.TrySetActive(playButton, false);
        GameKit.UIUtil.TrySetActive(stopButton, false);
        GameKit.UIUtil.TrySetActive(playStateRoot, false);
        GameKit.UIUtil.TrySetActive(stopStateRoot, false);

        switch (currentButtonMode)
        {
            case ButtonMode.Play:
                GameKit.UIUtil.TrySetActive(playButton, true);
                GameKit.UIUtil.TrySetActive(playStateRoot, true);
                break;

            case ButtonMode.Stop:
                GameKit.UIUtil.TrySetActive(stopButton, true);
                GameKit.UIUtil.TrySetActive(stopStateRoot, true);
                break;

            default:
                break;
        }
    }

    public void OnClickPlay()
    {
        // With no callback set, a click does nothing.
        if (onPlay != null)
        {
            onPlay(Bgm);
        }
    }

    public void OnClickStop()
    {
        if (onStop != null)
        {
            onStop(Bgm);
        }
    }
}
