/*
 * Runs the school shop screen, where school coins are exchanged for event BGM, unit songs,
 * costumes, voices and backgrounds, each shown in its own tab and scroll view. onWillAppear
 * fetches the coin balance, BGM lists and assets. The costume, voice and background lists are
 * fetched only the first time their tab is opened. A tab click goes through WillChangeMenuType,
 * which builds or refreshes that tab's list, and then ChangeMenuType, which shows it. Buy confirms
 * an exchange, stores the server's updated coin and bought-item state in shared fields, and
 * redraws every built list through UpdateView.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameKit;

public class SchoolShopItemListController : AppPrefabController
{
	[SerializeField]
	NavigationMenu navigationMenu;

	[SerializeField]
	UILabel schoolCoinCount;

	[SerializeField]
	UILabel attentionMessageLabel;

	// BGM

	[SerializeField]
	VisibleChangeItemSizeListScrollView eventBgmScrollView;

	[SerializeField]
	SchoolShopItemScrollViewItem itemPrefabEventBgmType;

	[SerializeField]
	PopupTextSelector eventBgmTermSelector;

	[SerializeField]
	VisibleChangeItemSizeListScrollView unitSongScrollView;

	[SerializeField]
	SchoolShopItemScrollViewItem itemPrefabUnitSongType;

	[SerializeField]
	PopupUnitSelector unitSongUnitSelector;

	// コスチューム

	[SerializeField]
	VisibleChangeItemSizeListScrollView costumeScrollView;

	[SerializeField]
	SchoolShopItemScrollViewItem itemPrefabCostumeType;

	[SerializeField]
	UILabel exchangeableCostumeRemainCountLabel;

	[SerializeField]
	PopupCharacterSelector costumeCharacterSelector;

	// ボイス

	[SerializeField]
	VisibleChangeItemSizeListScrollView voiceScrollView;

	[SerializeField]
	SchoolShopItemScrollViewItem itemPrefabVoiceType;

	[SerializeField]
	PopupCharacterSelector voiceCharacterSelector;

	// 背景

	[SerializeField]
	VisibleChangeItemSizeListScrollView backgroundScrollView;

	[SerializeField]
	SchoolShopItemScrollViewItemBackgroundType itemPrefabBackgroundType;

	[SerializeField]
	PopupTextSelector backgroundTermSelector;

	/// <summary>
	/// One key per tab, passed to that tab's selector Initialize together with its option list.
	/// </summary>
	static class PrefKey
	{
		public static readonly string EventBgmSelectKey = "SchoolShopItemListControllerEventBgmSelectKey";
		public static readonly string UnitSongSelectKey = "SchoolShopItemListControllerUnitSongSelectKey";
		public static readonly string CostumeSelectKey = "SchoolShopItemListControllerCostumeSelectKey";
		public static readonly string VoiceSelectKey = "SchoolShopItemListControllerVoiceSelectKey";
		public static readonly string BackgroundSelectKey = "SchoolShopItemListControllerBackgroundSelectKey";
	}

	// 選択肢
	public enum MenuType {
		/// <summary>
		/// Event BGM and unit song items both read the Bgm entry of boughtItemsMap.
		/// </summary>
		EventBgm,	// イベントBGM
		UnitSong,	// 楽曲
		Costume,	// コスチューム
		Voice,		// ボイス
		Background	// 背景
	}

	// ユーザーのスクールコイン(残高に使う)
	UserItem userSchoolShopCoin;

	// 交換済コンテンツマップ(Contentsの中に含まれているアイテムの判定に使う)
	Dictionary<Content.Type, BoughtItemsMap> boughtItemsMap;

	// ユーザーの所有背景
	List<UserBackground> userBackgrounds;

	// コスチューム交換数(一ヶ月あたり)
	int exchangeableCostumeCountPerOneMonth = 0;

	// コスチューム交換可能残数
	int exchangeableCostumeRemainCount = 0;

	// 選択中の種別
	MenuType currentMenuType = MenuType.EventBgm;

	/// <summary>
	/// Taken from the controller's own GameObject in onAppear; the trial play and stop closures of
	/// BGM cells call into it.
	/// </summary>
	BgmTrialPlayer bgmTrialPlayer;
	SchoolShopItemListResponse response;
	/// <summary>
	/// The shared asset dictionary used by every cell and confirm view; each tab's later response
	/// merges its assets into it.
	/// </summary>
	Dictionary<string, Asset> assets;
	/// <summary>
	/// Filled by the voice fetch; Buy looks up the voice's character here to fill the confirm view.
	/// </summary>
	Dictionary<int, Character> voiceCharacters;

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMMain; }
	}

	public static string PrefabDirPath { get { return "Prefabs/SchoolShopItem"; } }
	public static string PrefabName { get { return "SchoolShopItemListController"; } }

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// Each appearance starts on the event BGM tab with an empty bought map; costume, voice and
		// background entries are added only when their tabs are first loaded.
		currentMenuType = MenuType.EventBgm;

		boughtItemsMap = new Dictionary<Content.Type, BoughtItemsMap>();

		CommunicateServerOnWillAppear(new SchoolShopItemListRequest(), _response => {
			response = _response as SchoolShopItemListResponse;
			assets = response.AssetDictionary;
			userSchoolShopCoin = response.UserSchoolShopCoin;
			// The first response carries only the BGM bought map, and the unit song list uses it
			// as well.
			boughtItemsMap[Content.Type.Bgm] = response.BoughtItemsMap;

			// Menu indices are cast straight to MenuType, so a click on index 2 becomes a Costume
			// tab request.
			navigationMenu.Initialize((_index)=>{
				OnClickMenu((MenuType)_index);
			});

			// The transition completes only after the background texture has loaded, not as soon
			// as the shop data arrives.
			Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background36, _asset => {
				SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			});
		}, completion);
	}

	/// <summary>
	/// bgmTrialPlayer is set here, before any list is built, because BGM cells made later in
	/// CreateScrollViewItem call it from their play and stop buttons.
	/// </summary>
	public override void onAppear()
	{
		bgmTrialPlayer = ComponentUtil.GetComponent<BgmTrialPlayer>(gameObject);

		this.navigationMenu.Select((int)currentMenuType);
		UpdateView();
	}

	/// <summary>
	/// Refreshes the coin label and every list that has been built. The coin label shows 0 when no
	/// coin item was returned.
	/// </summary>
	void UpdateView()
	{
		if (userSchoolShopCoin != null) {
			this.schoolCoinCount.TrySetText(TextUtil.NumberFormat(userSchoolShopCoin.ItemsCount));
		} else {
			this.schoolCoinCount.TrySetText(0);
		}

		this.exchangeableCostumeRemainCountLabel.TrySetText(exchangeableCostumeRemainCount);

		// A list is refreshed only after it has been built, and its boughtItemsMap entry is always
		// stored before that happens. This guard therefore also keeps the dictionary lookups below
		// from reaching keys that do not exist yet.
		if (this.eventBgmScrollView.IsInitialized) {
			foreach (var widget in this.eventBgmScrollView.Items) {
				var item = widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Bgm]);
			}
		}

		if (this.unitSongScrollView.IsInitialized) {
			foreach (var widget in this.unitSongScrollView.Items) {
				var item = widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Bgm]);
			}
		}

		if (this.costumeScrollView.IsInitialized) {
			foreach (var widget in this.costumeScrollView.Items) {
				var item = widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Costume]);
			}
		}

		if (this.voiceScrollView.IsInitialized) {
			foreach (var widget in this.voiceScrollView.Items) {
				var item = widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Voice]);
			}
		}

		// Background cells also receive userBackgrounds, which the other cell types do not take.
		if (this.backgroundScrollView.IsInitialized) {
			foreach (var widget in this.backgroundScrollView.Items) {
				var item = widget.GetComponent<SchoolShopItemScrollViewItemBackgroundType>();
				item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Background], userBackgrounds);
			}
		}
	}

	/// <summary>
	/// If loading the tab fails, focus returns to the tab that was current, and currentMenuType is
	/// left unchanged.
	/// </summary>
	void OnClickMenu(MenuType menuType)
	{
		WillChangeMenuType(menuType, (_result)=>{
			if (_result) {
				ChangeMenuType( menuType );
			}
			else {
				this.navigationMenu.ChangeFocus((int)currentMenuType);
			}
		});
	}

	/// <summary>
	/// Builds an action chain whose steps share the captured result flag. It adds one step for the
	/// chosen tab, then a final step that reports the flag. Tabs already built report true at once,
	/// and only event BGM and background also re-run ReloadVisibleState. An unbuilt event BGM or
	/// unit song tab is set up from the stored first response. Costume, voice and background tabs
	/// start a server request; their step uses the form that receives _completion and calls it only
	/// after the reply has set result.
	/// </summary>
	void WillChangeMenuType(MenuType menuType, Action<bool> completion)
	{
		bool result = false;
		var actionChain = ActionChainManager.Create(gameObject);

		switch (menuType)
		{
		case MenuType.EventBgm:
			if (this.eventBgmScrollView.IsInitialized) {
				actionChain.Add (() => {
					// スクロール設定初期化済みなら、オブジェクトの有効/無効の再評価だけやって終わる
					this.eventBgmScrollView.ReloadVisibleState();
					result = true;
				});
			}
			else {
				actionChain.Add (() => {
					// スクロール設定が初めてなら、あとは初期化処理をする
					SetUpEventBgmWidget(response);
					result = true;
				});
			}
			break;

		case MenuType.UnitSong:
			if (this.unitSongScrollView.IsInitialized) {
				actionChain.Add (() => {
					result = true;
				});
			}
			else {
				actionChain.Add (() => {
					SetUpUnitSongWidget(response);
					result = true;
				});
			}
			break;

		case MenuType.Costume:
			if (this.costumeScrollView.IsInitialized) {
				actionChain.Add (() => {
					result = true;
				});
			}
			else {
				// result becomes whatever GetCostumeItemsFromServer reports, so the completion
				// step below reads the server outcome and not the default false.
				actionChain.Add ((_completion)=>{
					GetCostumeItemsFromServer((_result)=>{
						result = _result;
						_completion();
					});
				});
			}
			break;
		
		case MenuType.Voice:
			if (this.voiceScrollView.IsInitialized) {
				actionChain.Add (() => {
					result = true;
				});
			}
			else {
				actionChain.Add((_completion) => {
					GetVoiceItemsFromServer((_result) => {
						result = _result;
						_completion();
					});
				});
			}
			break;

		case MenuType.Background:
			if (this.backgroundScrollView.IsInitialized) {
				actionChain.Add (() => {
					// スクロール設定初期化済みなら、オブジェクトの有効/無効の再評価だけやって終わる
					this.backgroundScrollView.ReloadVisibleState();
					result = true;
				});
			}
			else {
				actionChain.Add ((_completion)=>{
					GetBackgroundItemsFromServer((_result)=>{
						result = _result;
						_completion();
					});
				});
			}
			break;
		}

		// Added after the tab step, so it reads result only once that step has set it.
		actionChain.Add (() => {
			completion(result);
		});

		actionChain.Execute();
	}

	// 表示対象種別の切り替え
	void ChangeMenuType(MenuType menuType)
	{
		currentMenuType = menuType;

		this.eventBgmScrollView.TrySetActive(false);
		this.unitSongScrollView.TrySetActive(false);
		this.costumeScrollView.TrySetActive(false);
		this.voiceScrollView.TrySetActive(false);
		this.backgroundScrollView.TrySetActive(false);

		var attentionMessage = AppLocalization.Dictionary.SchoolShopAttentionMessageRequiredSchoolShopCoin;

		switch (currentMenuType)
		{
		case MenuType.EventBgm:
			this.eventBgmScrollView.TrySetActive(true);
			break;
		case MenuType.UnitSong:
			this.unitSongScrollView.TrySetActive(true);
			break;
		case MenuType.Costume:
			attentionMessage += string.Format(AppLocalization.Dictionary.SchoolShopExchangeableCostumeListFooterMessageFormat, exchangeableCostumeCountPerOneMonth);
			this.costumeScrollView.TrySetActive(true);
			break;
		case MenuType.Voice:
			this.voiceScrollView.TrySetActive(true);
			break;			
		case MenuType.Background:
			this.backgroundScrollView.TrySetActive(true);
			break;
		}

		this.attentionMessageLabel.TrySetText(attentionMessage);

		// Lists are refreshed after the switch, so a newly shown list reflects exchanges made
		// while it was hidden.
		UpdateView();
	}

	/// <summary>
	/// 起動時の処理(イベントBGMの絞り込みボタン)
	/// </summary>
	void SetUpEventBgmWidget(SchoolShopItemListResponse response)
	{
		// ボタンの情報作成
		List<string> eventBgmTermNames = response.EventBgmTermNames;

		this.eventBgmTermSelector.Initialize(eventBgmTermNames, true, PrefKey.EventBgmSelectKey, null, (_selected)=>{
			// スクロールビューに詰めていくアイテムのリスト
			var scrollViewItemList = new List<UIWidget>();

			foreach(var eventBgmSchoolShopItem in response.EventBgms) {
				Bgm bgm = eventBgmSchoolShopItem.Content.Bgm;
				// Each event BGM's TypeModelId is used as the key into EventInfos, and the term is
				// derived from that event's end date.
				EventInfo eventInfo = response.EventInfos[bgm.TypeModelId];

				string termName = TermUtil.TermName(eventInfo.EndedAt);

				if (_selected == null || _selected == termName) {

					var item = this.CreateScrollViewItem(this.itemPrefabEventBgmType, eventBgmSchoolShopItem);

					item.Initialize(eventBgmSchoolShopItem, assets, (_item)=>{
						Buy(_item);
					});

					item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Bgm]);

					// 時期表記を上書きする
					TextViewModel textViewModel = item.GetComponent<TextViewModel>();
					// The cell's text is set to the same term name used for filtering, so the
					// cell's label and the selector's filter value match.
					textViewModel.Text = termName;

					scrollViewItemList.Add(item.GetComponent<UIWidget>());
				}
			}

			// スクロールビューの初期化
			this.eventBgmScrollView.Initialize(scrollViewItemList, null, (_widget, _state)=>{
				var item = _widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.SetVisible(_state);
			});
		});

		this.eventBgmTermSelector.RestoreLastSelected(null);
	}

	void SetUpUnitSongWidget(SchoolShopItemListResponse response)
	{
		// ボタンの情報作成
		var units = new List<Unit>(response.Units.Values);

		// Unit songs are filtered by unit name, with the unit found through the BGM's TypeModelId
		// in response.Units. A null selection shows all songs.
		this.unitSongUnitSelector.Initialize(units, true, PrefKey.UnitSongSelectKey, response.AssetDictionary, (_selected)=>{
			// スクロールビューに詰めていくアイテムのリスト
			var scrollViewItemList = new List<UIWidget>();

			foreach(var unitSongSchoolShopItem in response.UnitSongs) {
				Bgm bgm = unitSongSchoolShopItem.Content.Bgm;
				Unit unit = response.Units[bgm.TypeModelId];

				if (_selected == null || _selected.Name == unit.Name) {

					var item = this.CreateScrollViewItem(this.itemPrefabUnitSongType, unitSongSchoolShopItem);

					item.Initialize(unitSongSchoolShopItem, assets, (_item)=>{
						Buy(_item);
					});

					item.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Bgm]);

					UnitViewModel unitViewModel = item.GetComponent<UnitViewModel>();
					unitViewModel.BindEntityToView( response.AssetDictionary, unit );

					scrollViewItemList.Add(item.GetComponent<UIWidget>());
				}
			}

			// スクロールビューの初期化
			this.unitSongScrollView.Initialize(scrollViewItemList, null, (_widget, _state)=>{
				var item = _widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.SetVisible(_state);
			});
		});

		this.unitSongUnitSelector.RestoreLastSelected(null);
	}

	/// <summary>
	/// Requests the costume list and stores its bought map, monthly count and remaining count
	/// before building the list. It reports true on success. Either of the other two callbacks
	/// reports false, which makes OnClickMenu restore focus to the previous tab.
	/// </summary>
	void GetCostumeItemsFromServer(Action<bool> completion)
	{
		var request = new SchoolShopCostumeItemListRequest();

		CommunicateServer(request, Loading.LoadingViewType.Normal, (_response) => {
			var response = _response as SchoolShopCostumeItemListResponse;

			// アセット辞書はマージして対応する
			assets.Merge (response.AssetDictionary);

			boughtItemsMap[Content.Type.Costume] = response.BoughtItemsMap;
			exchangeableCostumeCountPerOneMonth = response.ExchangeableCostumeCountPerOneMonth;
			exchangeableCostumeRemainCount = response.ExchangeableCostumeRemainCount;

			SetUpCostumeWidget(response);

			completion(true);
		}, ()=>{
			completion(false);
		}, _response => {
			completion(false);
		});
	}

	/// <summary>
	/// 起動時の処理(キャラクターの絞り込みボタン)
	/// </summary>
	void SetUpCostumeWidget(SchoolShopCostumeItemListResponse response)
	{
		// ボタンの情報作成
		var characters = new List<Character>(response.Characters.Values);

		this.costumeCharacterSelector.Initialize(characters, true, PrefKey.CostumeSelectKey, response.AssetDictionary, (_selected)=>{
			// スクロールビューに詰めていくアイテムのリスト
			var scrollViewItemList = new List<UIWidget>();

			foreach(var item in response.SchoolShopItems) {
				Costume costume = item.Content.Costume;
				Character character = response.Characters[costume.CharacterId];

				if (_selected == null || _selected.Name == character.Name) {

					var scrollViewItem = this.CreateScrollViewItem(this.itemPrefabCostumeType, item);

					scrollViewItem.Initialize(item, assets, (_item)=>{
						// The remaining count is read at click time, so after an exchange brings
						// it to 0, later clicks show the limit dialog instead of the confirm view.
						if (exchangeableCostumeRemainCount > 0) {
							Buy(_item);
						}
						else {
							ShowDialogView(AppLocalization.Dictionary.SchoolShopLimitedExchangeCostumeMessage);
						}
					});

					scrollViewItem.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Costume]);

					CostumeViewModel costumeViewModel = scrollViewItem.GetComponent<CostumeViewModel>();
					costumeViewModel.BindEntityToView( response.AssetDictionary, costume );

					CharacterViewModel characterViewModel = scrollViewItem.GetComponent<CharacterViewModel>();
					characterViewModel.BindEntityToView( response.AssetDictionary, character );
					characterViewModel.LoadLazyAssets();
					scrollViewItemList.Add(scrollViewItem.GetComponent<UIWidget>());
				}
			}

			// スクロールビューの初期化
			this.costumeScrollView.Initialize(scrollViewItemList, null, (_widget, _state)=>{
				var costumeViewModel = _widget.GetComponent<CostumeViewModel>();
				if (_state) {
					costumeViewModel.LoadLazyAssets();
				}
				else {
					costumeViewModel.UnloadLazyAssets();
				}
			});
		});

		this.costumeCharacterSelector.RestoreLastSelected(null);
	}

	/// <summary>
	/// Does the same as the costume fetch, and also keeps the response's character map in
	/// voiceCharacters for Buy's confirm view.
	/// </summary>
	void GetVoiceItemsFromServer(Action<bool> completion)
	{
		var request = new SchoolShopVoiceItemListRequest();

		CommunicateServer(request, Loading.LoadingViewType.Normal, (_response) => {
			var response = _response as SchoolShopVoiceItemListResponse;
			voiceCharacters = response.Characters;
			// アセット辞書はマージして対応する
			assets.Merge (response.AssetDictionary);

			boughtItemsMap[Content.Type.Voice] = response.BoughtItemsMap;

			SetUpVoiceWidget(response);

			completion(true);
		}, () => {
			completion(false);
		}, _response => {
			completion(false);
		});
	}

	/// <summary>
	/// 起動時の処理(キャラクターの絞り込みボタン)
	/// </summary>
	void SetUpVoiceWidget(SchoolShopVoiceItemListResponse response)
	{
		// ボタンの情報作成
		var characters = new List<Character>(response.Characters.Values);

		// Unlike the other selectors, this one is initialized with false and restores with the
		// first character instead of null. If there are no characters, the restore is skipped and
		// the voice list is never initialized by this method.
		this.voiceCharacterSelector.Initialize(characters, false, PrefKey.VoiceSelectKey, response.AssetDictionary, (_selected)=>{
			// スクロールビューに詰めていくアイテムのリスト
			var scrollViewItemList = new List<UIWidget>();

			foreach(var item in response.SchoolShopItems) {
				Voice voice = item.Content.Voice;
				Character character = response.Characters[voice.CharacterId];

				if (_selected == null || _selected.Name == character.Name) {

					var scrollViewItem = this.CreateScrollViewItem(this.itemPrefabVoiceType, item);

					scrollViewItem.Initialize(item, assets, (_item)=>{
						Buy(_item);
					});

					scrollViewItem.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Voice]);

					VoiceViewModel voiceViewModel = scrollViewItem.GetComponent<VoiceViewModel>();
					voiceViewModel.BindEntityToView( response.AssetDictionary, voice );

					CharacterViewModel characterViewModel = scrollViewItem.GetComponent<CharacterViewModel>();
					characterViewModel.BindEntityToView( response.AssetDictionary, character );
					characterViewModel.LoadLazyAssets();


					scrollViewItemList.Add(scrollViewItem.GetComponent<UIWidget>());
				}
			}

			// スクロールビューの初期化
			this.voiceScrollView.Initialize(scrollViewItemList, null, (_widget, _state)=>{
				var item = _widget.GetComponent<SchoolShopItemScrollViewItem>();
				item.SetVisible(_state);
			});
		});

		if (characters.Count > 0) {
			this.voiceCharacterSelector.RestoreLastSelected( characters[0] );
		}
	}

	/// <summary>
	/// Stores the background bought map and the user's owned backgrounds before building the list.
	/// It reports true on success; either other callback reports false.
	/// </summary>
	void GetBackgroundItemsFromServer(Action<bool> completion)
	{
		var request = new SchoolShopBackgroundItemListRequest();

		CommunicateServer(request, Loading.LoadingViewType.Normal, (_response) => {
			var response = _response as SchoolShopBackgroundItemListResponse;

			// アセット辞書はマージして対応する
			assets.Merge (response.AssetDictionary);

			boughtItemsMap[Content.Type.Background] = response.BoughtItemsMap;
			userBackgrounds = response.UserBackgrounds;

			SetUpBackgroundWidget(response);

			completion(true);
		}, ()=>{
			completion(false);
		}, _response => {
			completion(false);
		});
	}

	/// <summary>
	/// The selector options are the general label followed by the event term names. The filter
	/// works as follows: null keeps all backgrounds, the general label keeps non-event backgrounds,
	/// and any other label keeps event backgrounds whose event's end-date term equals it.
	/// </summary>
	void SetUpBackgroundWidget(SchoolShopBackgroundItemListResponse response)
	{
		List<string> termNames = new List<string>();

		termNames.Add(AppLocalization.Dictionary.BackgroundGeneral);
		termNames.AddRange(response.BackgroundTermNames);

		this.backgroundTermSelector.Initialize(termNames, true, PrefKey.BackgroundSelectKey, null, (_selected)=>{
			// スクロールビューに詰めていくアイテムのリスト
			var scrollViewItemList = new List<UIWidget>();

			foreach(var item in response.SchoolShopItems) {
				Background background = item.Content.Background;

				bool isDisplayTarget = false;

				if (_selected == null) {
					isDisplayTarget = true;
				}else if (_selected == AppLocalization.Dictionary.BackgroundGeneral) {
					if (!background.IsEventBackground) {
						isDisplayTarget = true;
					}
				}else if (background.IsEventBackground && _selected == TermUtil.TermName(response.EventInfos[background.EventId].EndedAt)) {
					isDisplayTarget = true;
				}

				if (isDisplayTarget) {
					// Non-event backgrounds are labelled with the general text, and event
					// backgrounds with their event's term, which matches the filter values above.
					string termName = AppLocalization.Dictionary.BackgroundGeneral;
					if (background.IsEventBackground) {
						termName = TermUtil.TermName(response.EventInfos[background.EventId].EndedAt);
					}

					// Creates one cell per sub time type; for example, a background with three
					// time types becomes three cells, and each passes its own time type to Buy.
					foreach(var timeType in background.SubTimeTypes) {
						// シーン単位でスクロールビューアイテム生成
						GameObject obj = GameObjectUtil.CreateGameObject(this.itemPrefabBackgroundType.gameObject, this.gameObject);

						SchoolShopItemScrollViewItemBackgroundType scrollViewItem = obj.GetComponent<SchoolShopItemScrollViewItemBackgroundType>();

						scrollViewItem.Initialize(item, assets, timeType, (_item, _timeType)=>{
							Buy(_item, _timeType);
						});

						scrollViewItem.UpdateView(userSchoolShopCoin, boughtItemsMap[Content.Type.Background], userBackgrounds);

						BackgroundViewModel backgroundViewModel = scrollViewItem.GetComponent<BackgroundViewModel>();
						backgroundViewModel.BindEntityToView( response.AssetDictionary, background, timeType );

						TextViewModel textViewModel = scrollViewItem.GetComponent<TextViewModel>();
						textViewModel.Text = termName;

						scrollViewItemList.Add(scrollViewItem.GetComponent<UIWidget>());
					}
				}
			}

			// スクロールビューの初期化
			this.backgroundScrollView.Initialize(scrollViewItemList, null, (_widget, _state)=>{
				var scrollViewItemBackgroundType = _widget.GetComponent<BackgroundViewModel>();
				if (_state) {
					scrollViewItemBackgroundType.LoadLazyAssets();
				}
				else {
					scrollViewItemBackgroundType.UnloadLazyAssets();
				}
			});
		});

		this.backgroundTermSelector.RestoreLastSelected(null);
	}

	//セルの生成
	SchoolShopItemScrollViewItem CreateScrollViewItem(SchoolShopItemScrollViewItem itemPrefab, SchoolShopItem schoolShopItem)
	{
		var obj = GameObjectUtil.CreateGameObject(itemPrefab.gameObject, this.gameObject);

		SchoolShopItemScrollViewItem scrollViewItem = obj.GetComponent<SchoolShopItemScrollViewItem>();

		// 再生の初期設定
		if (schoolShopItem.Content.ContentType == Content.Type.Bgm) {
			BgmTrialPlayButton bgmTrialPlayButton = scrollViewItem.GetComponent<BgmTrialPlayButton>();
			bgmTrialPlayButton.Initialize(schoolShopItem.Content.Bgm,
				(_bgm) => {
					// 再生
					this.bgmTrialPlayer.PlayTrial(_bgm, assets);
				},(_bgm)=>{
					// 停止
					this.bgmTrialPlayer.StopTrial(_bgm);

				});
		}

		return scrollViewItem;
	}

	/// <summary>
	/// Opens the confirm view and fills it at once, before any confirmation. On confirm, it sends
	/// the item id and optional time type, then stores the returned coin and that type's bought
	/// map. For costumes it also stores the remaining count, and for backgrounds the owned
	/// backgrounds. It then redraws all built lists and closes the view. backgroundTimeType is
	/// needed for background items, since Value is read for them below.
	/// </summary>
	void Buy(SchoolShopItem schoolShopItem, Background.TimeType? backgroundTimeType = null)
	{
		// 購入確認ビューを表示する
		var view = PresentModalView<SchoolShopExchangeConfirmView>(SchoolShopExchangeConfirmView.Prefab);
		view.Initialize(schoolShopItem, assets, () => {
			// 購入
			var request = new SchoolShopItemBuyRequest(schoolShopItem.Id, backgroundTimeType);

			CommunicateServer(request, (_response) => {
				var response = _response as SchoolShopItemBuyResponse;

				userSchoolShopCoin = response.UserSchoolShopCoin;
				boughtItemsMap[schoolShopItem.Content.ContentType] = response.BoughtItemsMap;
				switch (schoolShopItem.Content.ContentType) {
				case Content.Type.Costume:
					exchangeableCostumeRemainCount = response.ExchangeableCostumeRemainCount;
					break;
				case Content.Type.Background:
					userBackgrounds = response.UserBackgrounds;
					break;
				}

				UpdateView();

				// 交換確認ビューは閉じる
				view.Close();
			});
		});

		// 確認メッセージに利用するビューモデルを反映
		Content content = schoolShopItem.Content;
		switch (content.ContentType) {
		case Content.Type.Voice:
			// Uses voiceCharacters from the voice fetch; voice cells exist only after that fetch,
			// so the map is filled before any voice Buy.
			var character = voiceCharacters[content.Voice.CharacterId];

			VoiceViewModel voiceViewModel = view.GetComponent<VoiceViewModel>();
			voiceViewModel.BindEntityToView(assets, content.Voice );

			CharacterViewModel characterViewModel = view.GetComponent<CharacterViewModel>();
			characterViewModel.BindEntityToView(assets, character );
			break;
		case Content.Type.Costume:
			// Shows the remaining count as it stands before the exchange; the count is updated
			// only when the buy response arrives.
			view.UpdateExchangeableCostumeRemainCount(exchangeableCostumeRemainCount);

			CostumeViewModel costumeViewModel = view.GetComponent<CostumeViewModel>();
			costumeViewModel.BindEntityToView(assets, content.Costume);
			break;
		case Content.Type.Background:
			BackgroundViewModel backgroundViewModel = view.GetComponent<BackgroundViewModel>();
			backgroundViewModel.BindEntityToView(assets, content.Background, backgroundTimeType.Value);
			break;
		case Content.Type.Bgm:
			BgmViewModel bgmViewModel = view.GetComponent<BgmViewModel>();
			bgmViewModel.BindEntityToView(assets, content.Bgm);
			break;
		}
	}
}
