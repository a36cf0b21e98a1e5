/*
 * Info button whose badge shows a localized unread marker when there is unread info. A click
 * fetches the info list with a mini loading view, fires OnOpen, opens the list modal, and then
 * clears the badge. OnClose fires when the modal closes.
 */
using System;
using GameKit;
using UnityEngine;

public class InfoButton : MonoBehaviour
{
    [SerializeField]
    IconBadge iconBadge;

    public Action OnOpen { get; set; }
    public Action OnClose { get; set; }

    public void Initialize(bool hasUnReadInfo)
    {
        this.UpdateBadge(hasUnReadInfo);
    }

    private void UpdateBadge(bool hasUnReadInfo)
    {
        if (hasUnReadInfo)
        {
            iconBadge.Text = AppLocalization.Dictionary.InfoUnreadBadgeText;
        }
        else
        {
            iconBadge.Text = "";
        }
    }

    public void OnClickInfo()
    {
        this.ParentController().CommunicateServer(new InfoListRequest(), Loading.LoadingViewType.Mini, (ServerResponse _response) =>
        {
            if (OnOpen != null)
            {
                this.OnOpen();
            }

            var response = _response as InfoListResponse;
            // The second argument is false here, unlike the present and campaign buttons, which
            // use the single-argument overload.
            var infoListView = this.ParentController().PresentModalView<InfoListView>(InfoListView.Prefab, false);
            infoListView.Initialize(response.Infos, response.HtmlTemplate);
            infoListView.AddOnCloseDelegate((_layer) =>
            {
                if (OnClose != null)
                {
                    this.OnClose();
                }
                return;
            });
            // The badge clears as soon as the list is presented, without waiting for the modal to
            // close.
            UpdateBadge(false);
        });
    }
}
