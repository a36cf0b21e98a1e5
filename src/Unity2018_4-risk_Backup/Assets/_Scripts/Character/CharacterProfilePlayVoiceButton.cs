/*
 * Voice button that labels itself with a formatted number and, when pressed, plays its voice asset
 * once on the voice audio layer, passing this GameObject's name to the service.
 */
using UnityEngine;
using GameKit;

public class CharacterProfilePlayVoiceButton : ButtonWithNowPlayingAudio
{
    [SerializeField]
    private UILabel label;

    public string VoiceAssetCode { get; private set; }

    public void Initialize(int id, string voiceAssetCode)
    {
        VoiceAssetCode = voiceAssetCode;
        GameKit.UIUtil.TrySetText(label, string.Format(AppLocalization.Dictionary.CharacterProfileVoiceButtonFormat, id));
        Initialize(() =>
        {
            Service<AudioPlayService>.SharedInstance.PlayOnce(name, VoiceAssetCode, AudioPlayService.AudioLayerType.Voice, true);
        });
    }
}
