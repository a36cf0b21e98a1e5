/*
 * Turns a NavigationButton into an on/off toggle. Each selection flips a stored bool, reports the
 * new value to the callback given in Initialize, and repaints the button yellow for true and white
 * for false.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(NavigationButton))]
public class SwitchButton : MonoBehaviour
{
    NavigationButton button;

    bool currentValue = false;
    public bool CurrentValue
    {
        get { return currentValue; }
    }

    Action<bool> onValueChanged;

    /// <summary>
    /// Paints the initial value without invoking onValueChanged; it must run before Switch or
    /// ChangeValue, because those call the callback without a null check.
    /// </summary>
    public void Initialize(Action<bool> onValueChanged, bool initialValue)
    {
        button = GetComponent<NavigationButton>();
        this.onValueChanged = onValueChanged;
        currentValue = initialValue;

        button.OnSelected = () =>
        {
            Switch();
        };
        ChangeButtonType(currentValue);
    }

    void ChangeButtonType(bool value)
    {
        if(currentValue)
        {
            button.ChangeButtonType(NavigationButton.ButtonType.SquareYellow);
        }
        else
        {
            button.ChangeButtonType(NavigationButton.ButtonType.SquareWhite);
        }
    }

    public void ChangeValue(bool value)
    {
        currentValue = value;
        // The callback fires on every call, even when value equals the previous state.
        onValueChanged(currentValue);
        ChangeButtonType(currentValue);
    }

    public void Switch()
    {
        ChangeValue(!currentValue);
    }
}
