/*
 * Shows the player's school shop coin balance and opens one of two shop screens. onWillAppear
 * fetches the balance and stores the response. It then loads a preloaded background texture and
 * reports the transition complete only after that, so onAppear can read the stored response to
 * fill the coin label.
 */
using GameKit;
using System;
using UnityEngine;

public class ShopSelectController : AppPrefabController
{
	[SerializeField]
	private UILabel schoolCoinCount;

	SchoolShopItemBalanceInquiryResponse response;

	// get prefab
	public static string PrefabDirPath
	{
		get { return "Prefabs/Purchase"; }
	}

	public static string PrefabName
	{
		get { return "ShopSelectController"; }
	}

	protected override string BGMAssetCode
    {
        get { return PreloadAssetCodes.BGMMain; }
    }

	// asset
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		CommunicateServerOnWillAppear(new SchoolShopItemBalanceInquiryRequest(),
			(response_) => {
				response = response_ as SchoolShopItemBalanceInquiryResponse;

				Service<PreloadAssetService>.SharedInstance.GetAsset(
					PreloadAssetCodes.Background36,
					(_asset) => {
						SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
						completion(ControllerTransitionStatus.Completed);
					});
			}, completion);
	}

	public override void onAppear()
	{
		// When the server sends no coin entry, the label shows 0 instead of a formatted count.
		if(response.UserSchoolShopCoin != null) {
			UIUtil.TrySetText(schoolCoinCount, TextUtil.NumberFormat(response.UserSchoolShopCoin.ItemsCount));
		} else {
			UIUtil.TrySetText(schoolCoinCount, 0);
		}
	}

	public void OnClickCoinShop()
	{
		// Both shop buttons build their parameter the same way before switching controllers.
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<PurchaseController>(param);
	}

	public void OnClickSchoolShop()
	{
		var param = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<SchoolShopItemListController>(param);
	}
}
