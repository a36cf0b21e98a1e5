using GameKit;
using UnityEngine;

/// <summary>
/// ボイスの音量スライダーを動かした時に、見本のボイスを今の音量で鳴らす
/// 初期値を入れ終えて Prepared にしてからの変更だけを扱う
/// </summary>
[RequireComponent(typeof(UISlider))]
public class SliderVoiceFunction : MonoBehaviour
{
    /// <summary>見本を鳴らし直すまでの最短の間隔</summary>
    [SerializeField]
    private float interval = 1.0f;

    private float lastPlayedTime = float.MinValue;
    private bool isChanged;

    public bool Prepared { get; set; }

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
        if (!isChanged || Time.time - lastPlayedTime < interval)
        {
            return;
        }
        isChanged = false;
        lastPlayedTime = Time.time;
        var audioPlayService = Service<AudioPlayService>.SharedInstance;
        audioPlayService.Stop(AudioPlayService.AudioLayerType.Voice);
        audioPlayService.PlayOnce(name, PreloadAssetCodes.VoiceSubaruOther5, AudioPlayService.AudioLayerType.Voice);
    }
}
