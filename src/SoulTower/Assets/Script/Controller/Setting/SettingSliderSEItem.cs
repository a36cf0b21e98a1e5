/*
 * The same settings slider row, which also marks the slider's SliderSoundFunction as prepared.
 */
using GameKit;
using System;
using UnityEngine;

using LS = AppLocalization;

public class SettingSliderSEItem : MonoBehaviour
{
    //
    // Serialize
    //
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UILabel descriptionLabel;
    [SerializeField]
    private UISlider slider;

    //
    // Property
    //
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Setting/SettingSliderSEItem"); } }

    //
    // public
    //
    public void Initialize(string title, string description, float value, Action<float> onChange)
    {
        UIUtil.TrySetText(this.titleLabel, title);
        UIUtil.TrySetText(this.descriptionLabel, description);

        this.slider.value = value;
        // Prepared is set only after the initial value is applied. The slider's object must carry
        // a SliderSoundFunction; otherwise GetComponent returns null and this line throws.
        this.slider.gameObject.GetComponent<SliderSoundFunction>().Prepared = true;
        // Each Initialize call adds one more listener, which reports slider.value at each change.
        this.slider.onChange.Add(new EventDelegate(() =>
        {
            onChange(this.slider.value);
        }));
    }
}
