/*
 * Plays a shared sound effect when this object is clicked or pressed, depending on the serialized
 * trigger. Both entry points check that the component is enabled and that the trigger matches.
 * PlaySound then maps the chosen AudioType onto a CommonAudioPlayer sound type.
 */
using UnityEngine;
using System;

public class PlayAudio : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
    }

    public enum AudioType
    {
        /// <summary>
        /// PlaySound has no case for None, so this type plays nothing.
        /// </summary>
        None,

        OpenModal,
        CloseModal,
        TapButton,
        LargeTransition,
        SmallTransition,
        Cancel,
        Alert,
        OK,
    }

    /// <summary>
    /// Selects whether OnClick or OnPress plays the sound; the other entry point does nothing.
    /// </summary>
    [SerializeField] private Trigger trigger;

    [SerializeField] private AudioType audioType = AudioType.TapButton;

    public AudioType Type
    {
        get { return this.audioType; }
        set { this.audioType = value; }
    }

    /**
     * プレイ可能かどうか
     */
    private bool CanPlay()
    {
        if (this.enabled)
        {
            return true;
        }

        return false;
    }

    private void OnPress(bool isPressed)
    {
        // The sound plays on the press-down only; the release call arrives with isPressed false
        // and is ignored.
        if (this.CanPlay() && isPressed && this.trigger == Trigger.OnPress)
        {
            PlaySound();
        }
    }

    public void OnClick()
    {
        if (CanPlay() && this.trigger == Trigger.OnClick)
        {
            PlaySound();
        }
    }

    private void PlaySound()
    {
        // CloseModal and Cancel share the Back sound, and SmallTransition and OK share the OK
        // sound.
        switch (this.audioType)
        {
            case AudioType.OpenModal:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
                break;
            case AudioType.CloseModal:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
                break;
            case AudioType.TapButton:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
                break;
            case AudioType.SmallTransition:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
                break;
            case AudioType.LargeTransition:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);
                break;
            case AudioType.Cancel:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Back);
                break;
            case AudioType.Alert:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
                break;
            case AudioType.OK:
                CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.OK);
                break;
        }
    }
}
