/// <summary>
/// 効果音の音量スライダーを動かした時に、見本の効果音を今の音量で鳴らす
/// </summary>
public class SliderSoundFunction : SliderSampleFunction
{
    /// <summary>
    /// The tap effect plays at most every 0.2 seconds while the slider moves.
    /// </summary>
    protected override float Interval { get { return 0.2f; } }

    protected override void PlaySample()
    {
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
    }
}
