/*
 * Confirmation dialog for joining a revival event, showing the coin cost, a title with the event
 * name and an attention message. The period button opens a RevivalEventPeriodView with the
 * challenge days stored at Initialize, and OK runs the optional action and closes.
 */
using System;

using UnityEngine;

using GameKit;

public class RevivalEventJoinConfirmView : TweenView {
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/RevivalEvent/RevivalEventJoinConfirmView"); } }

    [SerializeField]
    UILabel message;

    [SerializeField]
    UILabel title;

    [SerializeField]
    UILabel attention;

    private Action okAction;

    private RevivalEventChallengeDaysInfo challengeDaysInfo;

    public void Initialize(int requiredCoinsCount, RevivalEvent revivalEvent, string attentionMessage, RevivalEventChallengeDaysInfo challengeDaysInfo, Action okAction) {
        this.challengeDaysInfo = challengeDaysInfo;
        this.okAction = okAction;
        string messageText = string.Format(AppLocalization.Dictionary.RevivalEventJoinConfirmMessage1, requiredCoinsCount);
        UIUtil.TrySetText(message, messageText);
        string titleText = string.Format(AppLocalization.Dictionary.RevivalEventJoinConfirmTitleFormat, revivalEvent.EventInfo.Name);
        UIUtil.TrySetText(title, titleText);
        UIUtil.TrySetText(attention, attentionMessage);
    }

    public void OnClickPeriod() {
        // One depth above this dialog's layer, so the period view draws on top of it.
        var periodView = this.ParentController().PresentModalView<RevivalEventPeriodView>(RevivalEventPeriodView.Prefab, (LayerDefine.LayerDepth)(Layer.LayerDepth + 1));
        periodView.Initialize(challengeDaysInfo);
    }

    public void OnClickOK() {
        if(okAction != null){
            okAction();
        }
        Close();
    }
}
