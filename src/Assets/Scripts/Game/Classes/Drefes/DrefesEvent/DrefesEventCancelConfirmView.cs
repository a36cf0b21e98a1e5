/*
 * Confirmation dialog whose message is formatted with the user's current grade name. OK runs the
 * stored callback, if any, and then closes the dialog, so Initialize must be called before OK is
 * pressed.
 */
using System;

public class DrefesEventCancelConfirmView : TweenView
{
    [UnityEngine.SerializeField]
    private UILabel message;

    private Action onClickOk;

    public static UnityEngine.GameObject Prefab
    {
        get
        {
            return UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/DrefesEvent/DrefesEventCancelConfirmView");
        }
    }

    public void Initialize(DrefesEventUser drefesEventUser, Action onClickOk)
    {
        this.onClickOk = onClickOk;
        GameKit.UIUtil.TrySetText(message, string.Format(AppLocalization.Dictionary.DrefesEventCancelViewMessageFormat, drefesEventUser.DrefesEventGrade.Name));
    }

    public void OnClickOK()
    {
        if (onClickOk != null)
        {
            onClickOk();
        }
        base.Close();
    }
}
