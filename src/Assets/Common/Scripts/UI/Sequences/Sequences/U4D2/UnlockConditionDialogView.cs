/*
 * Dialog that adds an optional caution line and OK button label to DialogView's title, message and
 * OK action, and passes an empty action as the last argument.
 */
using System;
using GameKit;
using UnityEngine;

public class UnlockConditionDialogView : DialogView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/Dialogs/UnlockConditionDialogView"); }
    }

    [SerializeField] private UILabel caution;
    [SerializeField] private UILabel okButtonLabel;

    public void Initialize(string title, string message, Action okAction, string okButtonLabel = null, string caution = null)
    {
        UIUtil.TrySetText (this.caution, caution);
        // A null label leaves the prefab's button text as it is.
        if (okButtonLabel != null) {
            UIUtil.TrySetText (this.okButtonLabel, okButtonLabel);
        }

        // With a caution present the message sits at y 52, otherwise at y 22.
        if (string.IsNullOrEmpty(caution)) {
            PositionUtil.LocalPositionAtY (Message.gameObject, 22.0f);
        } else {
            PositionUtil.LocalPositionAtY (Message.gameObject, 52.0f);
        }

        Initialize (title, message, okAction, () => {
        });
    }
}
