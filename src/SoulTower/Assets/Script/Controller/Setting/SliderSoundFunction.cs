using UnityEngine;

/// <summary>
/// 効果音の音量スライダーを動かした時に、見本の効果音を今の音量で鳴らす
/// 初期値を入れ終えて Prepared にしてからの変更だけを扱う
/// </summary>
[RequireComponent(typeof(UISlider))]
public class SliderSoundFunction : MonoBehaviour
{
    /// <summary>見本を鳴らし直すまでの最短の間隔</summary>
    [SerializeField]
    private float interval = 0.2f;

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
        CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Tap);
    }
}
