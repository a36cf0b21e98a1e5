/*
 * Shows the user's usable election ticket count after the base binding.
 */
using UnityEngine;
using GameKit;

public class ElectionUserViewModel : ElectionUserViewModelBase
{
    [SerializeField]
    private UILabel usableTicket;

    protected override void AfterBindEntityToView()
    {
        UIUtil.TrySetText(this.usableTicket, entity.UsableTicketCount);
    }
}
