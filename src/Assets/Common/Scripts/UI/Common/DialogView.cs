/*
 * Shows a modal dialog with a title, message, OK and optional Cancel button. Initialize sets the
 * texts and callbacks. The initialize override wires the buttons to OnClickOK and OnClickCancel.
 * Each click takes its callback, clears both callbacks, runs the callback, then closes.
 */
using System;
using UnityEngine;

public class DialogView : ModalView
{
    public static GameObject Prefab
    {
        get { return Resources.Load<GameObject> ("Prefabs/Common/Dialogs/DialogView"); }
    }

    [SerializeField] protected UILabel Title;
    [SerializeField] protected UILabel Message;
    [SerializeField] private UIButton okButton;
    [SerializeField] private UIButton cancelButton;

    /// <summary>
    /// Both callbacks are cleared on the first click, so neither can run twice.
    /// </summary>
    private Action okAction;
    private Action cancelAction;

    public void Initialize(string title, string message, Action okAction, Action cancelAction)
    {
        if (Title != null) {
            Title.text = title;
        }
        if (Message != null) {
            Message.text = message;
        }
        this.okAction = okAction;
        this.cancelAction = cancelAction;

        // キャンセル動作が無い場合はOKボタンのみ
        if (cancelButton != null) {
            // Passing a null cancelAction gives a dialog with OK only.
            cancelButton.gameObject.SetActive (cancelAction != null);
        }
    }

    /// <summary>ボタンを出すかどうかと、OKボタンの文言(nullならそのまま)</summary>
    public void SetButtons(bool isShown, string okButtonText)
    {
        if (okButton != null) {
            okButton.gameObject.SetActive (isShown);
            // The true argument finds the label even while it is inactive.
            var okLabel = okButton.GetComponentInChildren<UILabel> (true);
            if (okButtonText != null && okLabel != null) {
                okLabel.text = okButtonText;
            }
        }
        // Passing false hides Cancel too, but true does not bring Cancel back; only Initialize
        // decides that.
        if (cancelButton != null && !isShown) {
            cancelButton.gameObject.SetActive (false);
        }
    }

    /// <summary>本文とタイトルを出すかどうか</summary>
    public void SetTextsShown(bool isMessageShown, bool isTitleShown)
    {
        if (Message != null) {
            Message.gameObject.SetActive (isMessageShown);
        }
        if (Title != null) {
            Title.gameObject.SetActive (isTitleShown);
        }
    }

    /// <summary>
    /// Registers click handlers through NGUI EventDelegate rather than Inspector bindings.
    /// </summary>
    protected override void initialize()
    {
        if (okButton != null) {
            EventDelegate.Add (okButton.onClick, OnClickOK);
        }
        if (cancelButton != null) {
            EventDelegate.Add (cancelButton.onClick, OnClickCancel);
        }
    }

    public void OnClickOK()
    {
        // Clearing before invoking means a repeated click, or a click made from inside the
        // callback, runs no action; the dialog still closes.
        var action = okAction;
        okAction = null;
        cancelAction = null;
        if (action != null) {
            action ();
        }
        // The callback runs before Close, so it still sees the dialog open.
        Close ();
    }

    public void OnClickCancel()
    {
        // Cancel clears the OK callback as well, so after either button neither callback remains.
        var action = cancelAction;
        okAction = null;
        cancelAction = null;
        if (action != null) {
            action ();
        }
        Close ();
    }
}
