/*
 * Present button whose badge shows the pending present count. A click fetches the present list,
 * fires OnOpen and opens the list modal. Each time the modal reports a receive, the button runs
 * onReceive and resets the badge to the reported number. OnClose fires when the modal closes.
 */
using System;
using GameKit;
using UnityEngine;

public class PresentButton : MonoBehaviour
{
    [SerializeField]
    IconBadge iconBadge;

    Action onReceive;

    public Action OnOpen { get; set; }
    public Action OnClose { get; set; }

    public void Initialize(int presentCount, Action onReceive)
    {
        this.onReceive = onReceive;
        this.UpdateBadge(presentCount);
    }

    private void UpdateBadge(int presentCount)
    {
        // Zero or negative counts hide the badge through IconBadge's empty-text rule, while 3
        // shows "3".
        if (presentCount > 0)
        {
            iconBadge.Text = presentCount.ToString();
        }
        else
        {
            iconBadge.Text = string.Empty;
        }
    }

    public void OnClickPresent()
    {
        this.ParentController().CommunicateServer(new PresentListRequest(), Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            if (OnOpen != null)
            {
                this.OnOpen();
            }

            var response = _response as PresentListResponse;
            var presentListView = this.ParentController().PresentModalView<PresentListView>(PresentListView.Prefab);
            // The list view calls this once per receive response and passes the Count from that
            // response, so this callback can run several times while the modal is open.
            presentListView.Initialize(response, (int _remainCount) =>
            {
                if (onReceive != null)
                {
                    this.onReceive();
                }
                this.UpdateBadge(_remainCount);
            });
            presentListView.AddOnCloseDelegate((_layer) =>
            {
                if (OnClose != null)
                {
                    this.OnClose();
                }
                return;
            });
        });
    }
}
