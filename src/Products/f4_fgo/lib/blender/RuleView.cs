/*
 * Shows a paged series of rule images under a title. Initialize stores the image codes, the URL
 * and the asset dictionary, and builds a Pagination with one page per image code, starting at page
 * 1. It then draws that page and wires swipe gestures to the same next and previous handlers the
 * arrow buttons use. Every page change goes through UpdateView, which refreshes the page
 * indicators, shows each arrow only when a page exists in its direction, and loads the image for
 * the current page.
 */
using System.Collections.Generic;

public class RuleView : TweenView
{
	[UnityEngine.SerializeField] private UILabel title = null;
	[UnityEngine.SerializeField] private UITexture ruleTexture = null;
	[UnityEngine.SerializeField] private SwipeEventListener swipeEventListener = null;
	[UnityEngine.SerializeField] private ArrowButton paginationButton = null;
	[UnityEngine.SerializeField] private UIButton leftButton = null;
	[UnityEngine.SerializeField] private UIButton rightButton = null;
	[UnityEngine.SerializeField] private PaginationViewModel paginationViewModel = null;

	private List<string> imageAssetCodes;
	private string url;
	private Dictionary<string, Asset> assetDictionary;
	private Pagination pagination;

	public static UnityEngine.GameObject Prefab => UnityEngine.Resources.Load<UnityEngine.GameObject>("Prefabs/Common/RuleView");

	public void Initialize(string title, List<string> imageAssetCodes, string url, Dictionary<string, Asset> assetDictionary)
	{
		GameKit.UIUtil.TrySetText(this.title, title);

		this.imageAssetCodes = imageAssetCodes;
		this.url = url;
		this.assetDictionary = assetDictionary;

		pagination = new Pagination();
		pagination.TotalPages = imageAssetCodes.Count;
		pagination.CurrentPage = 1;

		UpdateView();

		swipeEventListener.Initialize(OnClickNextPage, OnClickPreviousPage);
	}

	public void OnClickMoreDetail()
	{
		GameKit.Service<BrowserService>.SharedInstance.OpenURL(url, null, true);
	}

	private void UpdateView()
	{
		paginationViewModel.BindEntityToView(pagination);
		paginationButton.UpdateByPagination(pagination);

		GameKit.UIUtil.TrySetActive(leftButton, pagination.HasPrevious);
		GameKit.UIUtil.TrySetActive(rightButton, pagination.HasNext);

		// CurrentPage is 1-based while the list is 0-based, so page 1 maps to index 0. With an
		// empty list, index 0 is outside and no texture is set.
		if (imageAssetCodes.IsIndexInside(pagination.CurrentPage - 1))
		{
			GameKit.UIUtil.TrySetTexture(ruleTexture, assetDictionary, imageAssetCodes[pagination.CurrentPage - 1]);
		}
	}

	public void OnClickPreviousPage()
	{
		// The guards keep CurrentPage within 1..TotalPages even when a swipe arrives while the
		// matching arrow is hidden.
		if (pagination.HasPrevious)
		{
			pagination.CurrentPage--;
			UpdateView();
		}
	}

	public void OnClickNextPage()
	{
		if (pagination.HasNext)
		{
			pagination.CurrentPage++;
			UpdateView();
		}
	}

}
