/*
 * Plays a sample sound when the attached UISlider changes, at most once per Interval seconds.
 * onChange only sets a flag, and only once Prepared is true; LateUpdate plays the sample when the
 * flag is set and the interval has passed.
 */
using UnityEngine;

/// <summary>
/// 音量スライダーを動かした時に、見本の音を今の音量で鳴らす (SliderSoundFunction / SliderVoiceFunction の共通部分)
/// 初期値を入れ終えて Prepared にしてからの変更だけを扱う
/// </summary>
[RequireComponent(typeof(UISlider))]
public abstract class SliderSampleFunction : MonoBehaviour
{
    /// <summary>
    /// float.MinValue lets the first change play immediately.
    /// </summary>
    private float lastPlayedTime = float.MinValue;
    private bool isChanged;

    public bool Prepared { get; set; }

    /// <summary>見本を鳴らし直すまでの最短の間隔</summary>
    protected abstract float Interval { get; }

    /// <summary>見本の音を鳴らす</summary>
    protected abstract void PlaySample();

    void Awake()
    {
        var slider = GetComponent<UISlider>();
        if (slider != null)
        {
            EventDelegate.Add(slider.onChange, OnChangeValue);
        }
    }

    /// <summary>
    /// 新しい音量が設定に反映されてから鳴らすため、次のフレームで鳴らす
    /// </summary>
    private void OnChangeValue()
    {
        if (Prepared)
        {
            isChanged = true;
        }
    }

    void LateUpdate()
    {
        // A change within the interval stays pending and plays once the interval elapses, so
        // several quick changes collapse into one sample.
        if (!isChanged || Time.time - lastPlayedTime < Interval)
        {
            return;
        }
        isChanged = false;
        lastPlayedTime = Time.time;
        PlaySample();
    }
}
