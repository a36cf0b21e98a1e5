/*
 * A string input view whose prefab is loaded from Resources; its value-change handling is simply
 * the base class's.
 */
using UnityEngine;

public class InputWatchWordView : InputStringView
{
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/LoginAttention/InputWatchWordView"); } }

    override public void OnValueChanged()
    {
        base.OnValueChanged();
    }
}
