/*
 * After base binding, passes the entity's Content and the asset dictionary to the content view.
 * This step is skipped when no content view is assigned.
 */
using UnityEngine;
using GameKit;

public class RookieMissionViewModel : RookieMissionViewModelBase
{
    [SerializeField]
    private ContentViewModel contentViewModel;

    protected override void AfterBindEntityToView()
    {
        if (this.contentViewModel != null)
        {
            this.contentViewModel.BindEntityToView(this.assetDictionary, entity.Content);
        }
    }
}
