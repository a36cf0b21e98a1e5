/*
 * Plays a fixed voice clip at most once a second. It first stops whatever is on the Voice layer,
 * so samples don't stack.
 */
using GameKit;

/// <summary>
/// ボイスの音量スライダーを動かした時に、見本のボイスを今の音量で鳴らす
/// </summary>
public class SliderVoiceFunction : SliderSampleFunction
{
    protected override float Interval { get { return 1.0f; } }

    protected override void PlaySample()
    {
        var audioPlayService = Service<AudioPlayService>.SharedInstance;
        audioPlayService.Stop(AudioPlayService.AudioLayerType.Voice);
        audioPlayService.PlayOnce(name, PreloadAssetCodes.VoiceSubaruOther5, AudioPlayService.AudioLayerType.Voice);
    }
}
