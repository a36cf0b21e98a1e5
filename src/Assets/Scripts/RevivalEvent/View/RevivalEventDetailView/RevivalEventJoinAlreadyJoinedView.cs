/*
 * Dialog telling the player the given revival event is already joined, with the event name put
 * into a localized message.
 */
using UnityEngine;

using GameKit;

public class RevivalEventJoinAlreadyJoinedView : TweenView {
    public static GameObject Prefab { get { return Resources.Load<GameObject>("Prefabs/RevivalEvent/RevivalEventJoinAlreadyJoinedView"); } }

    [SerializeField]
    UILabel message;

    public void Initialize(RevivalEvent revivalEvent) {
        var messageText = string.Format(AppLocalization.Dictionary.RevivalEventJoinAlreadyJoinMessageFormat, revivalEvent.EventInfo.Name);
        UIUtil.TrySetText(message, messageText);
    }
}
