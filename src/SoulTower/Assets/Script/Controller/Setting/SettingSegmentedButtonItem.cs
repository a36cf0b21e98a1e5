/*
 * A settings row with a title, a description and a segmented button that reports the chosen index
 * to a callback.
 */
using GameKit;
using System;
using UnityEngine;

public class SettingSegmentedButtonItem : MonoBehaviour
{
    //
    // Serialize
    //
    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel descriptionLabel;

    [SerializeField]
    private SegmentedButton segmentedButton;

    //
    // Property
    //
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Setting/SettingSegmentedButtonItem"); } }

    //
    // public
    //
    public void Initialize(string title, string description, int value, Action<int> onChange)
    {
        UIUtil.TrySetText(this.titleLabel, title);
        UIUtil.TrySetText(this.descriptionLabel, description);

        // The starting selection is applied before this handler is assigned, so setting it does
        // not reach onChange.
        this.segmentedButton.OnClick(value);

        // The handler is assigned with =, replacing any earlier one, and passes on only the index.
        this.segmentedButton.OnValueChanged = (button, index) =>
        {
            onChange(index);
        };
    }
}
