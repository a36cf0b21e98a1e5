/*
 * After base binding, shows the entity's Point number-formatted in the Point label.
 */
using GameKit;

public class RevivalEventUserViewModel : RevivalEventUserViewModelBase
{
    protected override void AfterBindEntityToView()
    {
        Point.TrySetText(TextUtil.NumberFormat(Entity.Point));
    }
}
