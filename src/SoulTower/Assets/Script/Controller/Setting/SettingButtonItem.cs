/*
 * A settings row that shows a label and runs the given action when its button is clicked.
 */
using GameKit;
using System;
using UnityEngine;

using LS = AppLocalization;

public class SettingButtonItem : MonoBehaviour
{
    //
    // Serialize
    //
    [SerializeField] private UILabel    label;
    [SerializeField] private UIButton   button;

    //
    // Property
    //
    public static GameObject    Prefab  { get { return Resources.Load<GameObject>("Prefabs/Setting/SettingButtonItem"); } }

    //
    // public
    //
    public void Initialize(string name, Action onClicked)
    {
        UIUtil.TrySetText(this.label, name);

        // EventDelegate.Add appends, so each Initialize call on the same item adds another call to
        // onClicked.
        EventDelegate.Add(this.button.onClick, () =>
        {
            onClicked();
        });
    }
}
