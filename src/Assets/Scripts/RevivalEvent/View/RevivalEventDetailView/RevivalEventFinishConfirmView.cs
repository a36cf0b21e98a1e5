/*
 * Confirmation dialog for finishing a revival event: the title carries the event name and the
 * attention label shows the response's message, while OK runs the optional action and then closes.
 */
using System;
using UnityEngine;

using GameKit;

public class RevivalEventFinishConfirmView : TweenView {
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/RevivalEvent/RevivalEventFinishConfirmView"); } }

    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel attention;

    private Action okAction;

    public void Initialize(RevivalEventResponse response, Action okAction) {
        this.okAction = okAction;
        string titleText = string.Format(AppLocalization.Dictionary.RevivalEventFinishConfirmTitleFormat, response.RevivalEvent.EventInfo.Name);
        UIUtil.TrySetText(title, titleText);
        UIUtil.TrySetText(attention, response.AttentionMessage);
    }

    /// <summary>
    /// A null action is allowed; the dialog closes either way, after the action has run.
    /// </summary>
    public void OnClickOK() {
        if(okAction != null){
            okAction();
        }
        Close();
    }
}
