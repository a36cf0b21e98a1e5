/*
 * Loads audio clips from Resources by fixed paths and hands them to the shared AudioPlayService,
 * tagging each play with the owning class's type name. LiveAudioPlayer loops one backstage BGM
 * track and stops it by that tag. QuestAudioPlayer starts its BGM loop only when the BGM layer is
 * idle, and plays one-shot effects and voices on the SE and Voice layers. Both classes are used
 * only through static methods, and their constructors do nothing.
 */
using GameKit;
using UnityEngine;
using System.Collections.Generic;



public class LiveAudioPlayer
{
    private static readonly string bgmPath = "Audio/BGM/Live_Backstage";
    public LiveAudioPlayer()
    {
    }

    public static void PlayBackstageBGM()
    {
        var audioClip = Resources.Load<AudioClip>(bgmPath);

        // Starts the loop without checking the BGM layer, unlike QuestAudioPlayer.PlayBGM, so any
        // track already on that layer is left to the service to handle.
        Service<AudioPlayService>.SharedInstance.PlayLoop(typeof(LiveAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.BGM);
    }

    public static void StopAll()
    {
        Service<AudioPlayService>.SharedInstance.Stop(typeof(LiveAudioPlayer).Name);
    }
}

public class QuestAudioPlayer
{
    private static readonly string bgmPath = "Audio/BGM/Story_success";
    private static readonly string dropStarPath = "Audio/SE/twinkle";
    private static readonly string dropJewelPath = "Audio/SE/jewel";
    private static readonly string cutinVoicePath = "Live2D/touri/sounds/univ0015";
    private static readonly string feverVoicePath = "Live2D/subaru/sounds/subaru_battle_03";
    private static readonly List<string> comboSoundPathes = new List<string>() {
        "Audio/SE/combo1",
        "Audio/SE/combo2",
        "Audio/SE/combo3",
        "Audio/SE/combo4",
        "Audio/SE/combo5"
    };

    public QuestAudioPlayer()
    {

    }

    public static void PlayBGM()
    {
        // The check is on the whole BGM layer, not on this class's tag, so any BGM already
        // playing, including the live backstage loop, keeps this track from starting, and calling
        // again does not restart it.
        if (!Service<AudioPlayService>.SharedInstance.IsPlaying(AudioPlayService.AudioLayerType.BGM))
        {
            var audioClip = Resources.Load<AudioClip>(bgmPath);
            Service<AudioPlayService>.SharedInstance.PlayLoop(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.BGM);
        }
    }

    public static void PlayDropStarSound()
    {
        var audioClip = Resources.Load<AudioClip>(dropStarPath);
        // Passes 0.5f where the jewel and combo sounds pass 1f, on the SE layer with the flag
        // false.
        Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.SE, false, 0.5f);
    }

    public static void PlayDropJewelSound()
    {
        var audioClip = Resources.Load<AudioClip>(dropJewelPath);
        Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.SE, false, 1f);
    }

    public static void PlayCutinVoice()
    {
        var audioClip = Resources.Load<AudioClip>(cutinVoicePath);
        // Voices go to the Voice layer with the flag true, which the SE calls here set to false.
        Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.Voice, true, 1f);
    }

    public static void PlayFeverVoice()
    {
        var audioClip = Resources.Load<AudioClip>(feverVoicePath);
        Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.Voice, true, 1f);
    }

    public static void PlayComboSound(int combo)
    {
        // The combo count is 1-based: combo 1 loads index 0 ("combo1") and combo 5 loads index 4,
        // while 0 or anything above 5 throws ArgumentOutOfRangeException.
        var audioClip = Resources.Load<AudioClip>(comboSoundPathes[combo - 1]);
        Service<AudioPlayService>.SharedInstance.PlayOnce(typeof(QuestAudioPlayer).Name, audioClip, AudioPlayService.AudioLayerType.SE, false, 1f);
    }

    public static void StopAll()
    {
        // Calls the service's StopAll with no tag, whereas LiveAudioPlayer.StopAll stops only the
        // plays made under its own name.
        Service<AudioPlayService>.SharedInstance.StopAll();
    }
}
