/*
 * After base binding, shows the entity's Point number-formatted. It also passes the entity's
 * Content and the asset dictionary to the nested content view.
 */
using UnityEngine;
using GameKit;

public class RevivalEventPointBonusViewModel : RevivalEventPointBonusViewModelBase
{
    [SerializeField]
    ContentViewModel contentViewModel;

    protected override void AfterBindEntityToView()
    {
        this.Point.TrySetText(TextUtil.NumberFormat(this.entity.Point));
        this.contentViewModel.BindEntityToView(this.assetDictionary, this.entity.Content);
    }
}
