/*
 * A toggle whose checked state is stored only as the active flag of the check sprite's GameObject.
 * Each assignment is reported through a callback.
 */
using System;
using UnityEngine;

public class CheckBox : MonoBehaviour
{
    [SerializeField]
    UISprite check;

    Action<bool> onCheckChanged;

    public bool Checked
    {
        get { return check.gameObject.activeSelf; }
        private set
        {
            GameKit.UIUtil.TrySetActive(check, value);
            if (onCheckChanged != null)
            {
                // The callback receives the value read back from the sprite. It fires on every
                // assignment, including the first one and repeats of the same value.
                onCheckChanged(Checked);
            }
        }
    }

    public void Initialize(bool initialCheck, Action<bool> onCheckChanged)
    {
        // The callback is stored before the state is set, so the initial value is reported too.
        this.onCheckChanged = onCheckChanged;
        Checked = initialCheck;
    }

    public void OnClickCheck()
    {
        Checked = !Checked;
    }
}
