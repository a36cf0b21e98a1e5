/*
 * Text-input dialog that enables its submit button only while IsValid accepts the current input,
 * and passes the input value to the completion callback on submit. Subclasses narrow validation by
 * overriding IsValid, which accepts everything here.
 */
using GameKit;
using UnityEngine;
using System;

public class InputStringView : TweenView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/Common/InputStringView"); } }

    [SerializeField]
    protected InputExtentionConsiderWebGL stringInput;

    [SerializeField]
    private UIButton submitButton;

    Action<string> completion;

    public void Initialize(string initialValue, Action<string> completion)
    {
        this.completion = completion;
        // A null initial value becomes an empty string, and the button state is set from the field
        // right away.
        stringInput.Initialize(initialValue ?? string.Empty);
        ChangeSubmitButtonStatus(stringInput.InputValue);
    }

    private void ChangeSubmitButtonStatus(string value)
    {
        submitButton.isEnabled = IsValid(value);
    }

    public virtual void OnValueChanged()
    {
        this.ChangeSubmitButtonStatus(stringInput.InputValue);
    }

    public void OnClickSubmit()
    {
        // completion has no null check, so Initialize must have been called with a callback.
        completion(stringInput.InputValue);
    }

    protected virtual bool IsValid(string value)
    {
        return true;
    }
}
