/*
 * A settings row with a title, a description and a SettingSwitch that reports on/off changes to a
 * callback.
 */
using GameKit;
using System;
using UnityEngine;

using LS = AppLocalization;

public class SettingToggleItem : MonoBehaviour
{
    //
    // Serialize
    //
    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel descriptionLabel;

    [SerializeField]
    private SettingSwitch switchButton;

    //
    // Property
    //
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Setting/SettingToggleItem"); } }

    //
    // public
    //
    public void Initialize(string title, string description, bool value, Action<bool> onChange)
    {
        UIUtil.TrySetText(this.titleLabel, title);
        UIUtil.TrySetText(this.descriptionLabel, description);

        // CurrentValue is set before the switch receives onChange, so the starting value is
        // already in place when the switch initializes.
        this.switchButton.CurrentValue = value;
        this.switchButton.Initialize(onChange);
    }
}
