/*
 * Runs the settings screen. onWillAppear switches the preloaded assets to the Mypage list and asks
 * the server for settings. It then stores whether the Twitter button should appear, binds the
 * character, and sets up the Live2D helper. The transition is reported complete only when that
 * setup finishes. onAppear reads the stored flag, so it depends on the earlier server response. It
 * builds a column of buttons from one prefab, each wired to a handler. The handlers open another
 * controller with a return-action parameter, open the help page in a browser, or present a modal
 * view, some only after a server call.
 */
using UnityEngine;
using System;
using GameKit;
using System.Collections.Generic;

public class SettingsController : AppPrefabController {

	#region SerializeField

	[SerializeField]
	Live2DCharacterHelper characterHelper;

	[SerializeField]
	CharacterViewModel characterViewModel;

	[SerializeField]
	UIGrid buttonsGrid;

	[SerializeField]
	SettingButtonItem buttonPrefab;

	#endregion

	/// <summary>
	/// Written from the settings response in onWillAppear and read in onAppear; stays false until
	/// that response has arrived.
	/// </summary>
	bool shownTwitterButton;

	#region IController

	public static string PrefabDirPath {
		get {
			return "Prefabs/Setting"; }
	}

	public static string PrefabName {
		get {
			return "SettingsController"; }
	}

	protected override string BGMAssetCode {
		get {
			return PreloadAssetCodes.BGMMain;
		}
	}

	/// <summary>
	/// The same completion is passed as the failure handler of both async calls, so an error at
	/// either stage ends the transition. On success, completion fires only from the Live2D helper's
	/// callback.
	/// </summary>
	public override void onWillAppear (ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion){
		var preloadCodeList = PreloadAssetCodeLists.Mypage;
		Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(preloadCodeList, (_loadedAssets) => {
			CommunicateServerOnWillAppear(new SettingsRequest(), (_response) => {
				var response = _response as SettingsResponse;

				shownTwitterButton = response.ShownTwitterButton;

				// The background texture is loaded by callback and does not gate completion, so
				// the screen may appear before the texture is set.
				Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background18, (_asset) => {
					SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				});

				characterViewModel.BindEntityToView(response.Character);

				var assetDictionary = response.AssetDictionary;
				var character = response.Character;
				var costume = response.Costume;
				// The callback-free GetAsset overload is used here, and its return value is handed
				// straight to the helper as the common motion asset.
				var commonAsset = Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);

				characterHelper.Initialize(character, costume, response.Voices, assetDictionary, commonAsset, () => {
					completion(ControllerTransitionStatus.Completed);
				});
			}, completion);
		}, completion);
	}

	public override void onAppear ()
	{
		characterHelper.ShowCharacters();

		// Collects every created button so they can all be reparented into the grid in one pass
		// below.
		var settingButtonItems = new List<SettingButtonItem>();

		// Each button is first created under this controller's own gameObject and moved into the
		// grid afterwards.
		var appSettingItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var appSettingItemComponent = appSettingItem.GetComponent<SettingButtonItem>();
		appSettingItemComponent.Initialize(AppLocalization.Dictionary.AppSettingTitle, OnClickAppSetting);
		settingButtonItems.Add(appSettingItemComponent);

		var userSettingItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var userSettingItemComponent = userSettingItem.GetComponent<SettingButtonItem>();
		userSettingItemComponent.Initialize(AppLocalization.Dictionary.UserSettingTitle, OnClickUserSetting);
		settingButtonItems.Add(userSettingItemComponent);


		var officialUnitItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var officialUnitItemComponent = officialUnitItem.GetComponent<SettingButtonItem>();
		officialUnitItemComponent.Initialize(AppLocalization.Dictionary.OfficialUnitTitle, OnClickOfficialUnits);
		settingButtonItems.Add(officialUnitItemComponent);

		var helpItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var helpItemComponent = helpItem.GetComponent<SettingButtonItem>();
		helpItemComponent.Initialize(AppLocalization.Dictionary.HelpTitle, OnClickHelp);
		settingButtonItems.Add(helpItemComponent);

		var takeOverItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var takeOverItemComponent = takeOverItem.GetComponent<SettingButtonItem>();
		takeOverItemComponent.Initialize(AppLocalization.Dictionary.TakeOverPasswordUpdate, OnClickTakeOverPasswordUpdate);
		settingButtonItems.Add(takeOverItemComponent);

		var inquiryItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var inquiryItemComponent = inquiryItem.GetComponent<SettingButtonItem>();
		inquiryItemComponent.Initialize(AppLocalization.Dictionary.TitleInquiryButtonLabel, OnClickInquiry);
		settingButtonItems.Add(inquiryItemComponent);

		var socialItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
		var socialItemComponent = socialItem.GetComponent<SettingButtonItem>();
		// The label depends on the platform's social service, so it comes from SocialButtonLabel
		// rather than a fixed dictionary entry.
		socialItemComponent.Initialize(SocialButtonLabel(), OnClickSocialAccountButton);
		settingButtonItems.Add(socialItemComponent);


		// Added only when the server flagged it, so the grid holds either seven or eight buttons.
		if (shownTwitterButton) {
			var twitterAccountItem = GameObjectUtil.CreateGameObject(buttonPrefab.gameObject, base.gameObject);
			var twitterAccountItemComponent = twitterAccountItem.GetComponent<SettingButtonItem>();
			twitterAccountItemComponent.Initialize(AppLocalization.Dictionary.SettingsTwitterTitle, OnClickTwitter);
			settingButtonItems.Add(twitterAccountItemComponent);
		}

		// Assigning transform.parent keeps the world position, which would change localPosition.
		// The old local value is restored so the grid starts from the prefab's local offset.
		foreach (var item in settingButtonItems) {
			var localPosition = item.transform.localPosition;
			item.transform.parent = buttonsGrid.gameObject.transform;
			item.transform.localPosition = localPosition;
		}

		// Lays out all children at once; it must run after every button has been parented.
		buttonsGrid.Reposition();
	}

	/// <summary>
	/// The GameCenter type gets the Game Center label; every other type falls back to the Google
	/// label.
	/// </summary>
	private string SocialButtonLabel()
	{
		var type = SocialGameServerCommunicator.GetGameCenterType();
		if (type == SocialGameServerCommunicator.GameCenterType.GameCenter) {
			return AppLocalization.Dictionary.SettingsGameCenterButton; 
		} else {
			return AppLocalization.Dictionary.SettingsGoogleButton;
		}
	}

	#endregion

	#region Event

	public void OnClickUserSetting()
	{
		SwitchController<UserSettingController>();		
	}

	public void OnClickAppSetting()
	{
		SwitchController<AppSettingController>();		
	}

	public void OnClickHelp()
	{
		Service<BrowserService>.SharedInstance.OpenURL(AppLocalization.Dictionary.URLHelp, null, true);	
	}

	public void OnClickOfficialUnits()
	{
		// Besides the return-action parameter, sets a flag telling the target controller to open
		// its list tab on appear.
		var parameter = CreateControllerParameterAddedReturnAction();
		parameter.Add(UnitOfficialDetailController.ParameterKey.ListTabViewIsOpenedOnAppear, true);
		AppApplication.SwitchController<UnitOfficialDetailController>(parameter);
	}

	public void OnClickTakeOverPasswordUpdate()
	{
		// The modal is shown only after the server returns the account. It displays that account's
		// TakeOverCode.
		CommunicateServer(new TakeOverByCodeSettingShowRequest(), (_response) =>{
			var settingResponse = _response as TakeOverByCodeSettingResponse;
			var takeOverAccount = settingResponse.TakeOverAccount;
			var sendKeyView = PresentModalView<TakeOverSendKeyInfoView>(TakeOverSendKeyInfoView.Prefab, true, true);
			sendKeyView.Initialize(takeOverAccount.TakeOverCode);
		});
	}

	/// <summary>
	/// Both branches open the same account view; only the connection status passed to it differs.
	/// </summary>
	public void OnClickSocialAccountButton()
	{
		if (SocialGameServerCommunicator.IsGameCenterAccountConnected()) {
			ShowSocialAccountView(SocialAccountUtil.AccountConnectionStatus.Connected);
		} else {
			ShowSocialAccountView(SocialAccountUtil.AccountConnectionStatus.Disconnected);
		}
	}

	public void OnClickTwitter()
	{
		CommunicateServer(new TwitterAccountDetailRequest(), (_response) => {
			var response = _response as TwitterAccountDetailResponse;

			var view = PresentModalView<TwitterAccountFabricAuthorizationView>(TwitterAccountFabricAuthorizationView.Prefab, true, true);
			view.Initialize(response.TwitterAccount);
		});
	}

	#endregion

	#region Twitter

	void ShowLoginInstruction()
	{
	}

	#endregion

	#region GooglePlay

	/// <summary>
	/// The view is initialized with the status chosen by OnClickSocialAccountButton.
	/// </summary>
	void ShowSocialAccountView(SocialAccountUtil.AccountConnectionStatus status)
	{
		var socialAccountView = PresentModalView<GooglePlayAccountView>(GooglePlayAccountView.Prefab, true, true);
		socialAccountView.Initialize(status);
	}

	#endregion

	#region Inquiry

	public void OnClickInquiry()
	{
		AppMailer.ShowSubjects();
	}

	#endregion

	/// <summary>
	/// Shared path for the user and app settings buttons. It builds the parameter with a return
	/// action before switching to T.
	/// </summary>
	private void SwitchController<T>() where T : IController{

		var parameter = CreateControllerParameterAddedReturnAction();
		AppApplication.SwitchController<T>(parameter);
	}

}
