/*
 * After the base class binds the present, passes the asset dictionary and the entity's content to
 * the nested content view.
 */
using UnityEngine;

public class CollaboEventPresentViewModel : CollaboEventPresentViewModelBase
{
    [SerializeField]
    private ContentViewModel contentViewModel;

    protected override void AfterBindEntityToView()
    {
        contentViewModel.BindEntityToView(assetDictionary, entity.Content);
    }
}
