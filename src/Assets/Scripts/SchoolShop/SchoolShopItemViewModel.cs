/*
 * Binds a shop item by showing its price number-formatted and passing its Content to an optional
 * content view. The lazy asset load and unload calls are forwarded to that same view when it is
 * assigned.
 */
using UnityEngine;
using GameKit;

public class SchoolShopItemViewModel : SchoolShopItemViewModelBase
{
	[SerializeField]
	private ContentViewModel contentViewModel;

    protected override void AfterBindEntityToView()
    {
        Price.TrySetText(TextUtil.NumberFormat(entity.Price));
		if (this.contentViewModel != null)
		{
			this.contentViewModel.BindEntityToView(this.assetDictionary, entity.Content);
		}
    }

	public void LoadLazyAssets()
	{
		if (this.contentViewModel != null)
		{
			this.contentViewModel.LoadLazyAssets();
		}
	}

	public void UnloadLazyAssets()
	{
		if (this.contentViewModel != null)
		{
			this.contentViewModel.UnloadLazyAssets();
		}
	}
}
