/*
 * Shows the app settings screen as a scrolling list of slider, segmented and toggle items.
 * onWillAppear reads the caller's flag, creates the AppSetting and loads the background, and only
 * then completes the transition. onAppear builds the items, and each item's change callback writes
 * straight into that one AppSetting instance. OnDisappear persists it with Store. onWillAppear
 * must run before onAppear, because every Create*Items method reads appSetting.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

/// <summary>
/// アプリ設定 (音量、省電力、画面の回転、プッシュ通知、クエストの設定)
/// 変更はその場で反映し (AppSetting.OnChange)、画面を離れる時に端末に保存する
/// </summary>
public class AppSettingController : AppPrefabController
{
	public class ParameterKey
	{
		/// <summary>クエスト画面から開いた (クエストの設定を先頭に出す)</summary>
		public static readonly string FromQuestDetailScene = "FromQuestDetailScene";
	}

	#region SerializeField

	[SerializeField]
	private UIGrid itemsGrid;

	[SerializeField]
	private SettingSliderItem bgmSliderItemPrefab;

	[SerializeField]
	private SettingSliderSEItem seSliderItemPrefab;

	[SerializeField]
	private SettingSliderVoiceItem voiceSliderItemPrefab;

	[SerializeField]
	private SettingSegmentedButtonItem segmentedButtonItemPrefab;

	[SerializeField]
	private SettingToggleItem toggleItemPrefab;

	#endregion

	/// <summary>
	/// Created fresh on each onWillAppear. Every item callback writes into this instance, and
	/// OnDisappear stores it.
	/// </summary>
	private AppSetting appSetting;

	/// <summary>
	/// Decides whether the quest items come first or last in the list.
	/// </summary>
	private bool fromQuestDetailScene;

	public static string PrefabDirPath
	{
		get { return "Prefabs/Setting"; }
	}

	public static string PrefabName
	{
		get { return "AppSettingController"; }
	}

	protected override string BGMAssetCode
	{
		get { return PreloadAssetCodes.BGMMain; }
	}

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// A null parameter, or one without the key, leaves the flag false and gives the default
		// ordering.
		fromQuestDetailScene = controllerParameter != null && controllerParameter.GetValue<bool>(ParameterKey.FromQuestDetailScene);
		appSetting = new AppSetting();

		// completion is reported only from the asset callback, so the transition waits until the
		// background texture is set.
		Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Background18, _asset =>
		{
			SetBackgroundTexture(_asset.GetMainAsset<Texture2D>());
			completion(ControllerTransitionStatus.Completed);
		});
	}

	public override void onAppear()
	{
		var items = new List<GameObject>();
		// The four groups are the same in both branches. Only the position of the quest group
		// changes: first when opened from quest detail, last otherwise.
		if (fromQuestDetailScene)
		{
			items.AddRange(CreateQuestItems());
			items.AddRange(CreateSoundItems());
			items.AddRange(CreateDeviceItems());
			items.AddRange(CreatePushItems());
		}
		else
		{
			items.AddRange(CreateSoundItems());
			items.AddRange(CreateDeviceItems());
			items.AddRange(CreatePushItems());
			items.AddRange(CreateQuestItems());
		}

		foreach (var item in items)
		{
			// Assigning transform.parent keeps the world position. Saving and then restoring
			// localPosition keeps the prefab's local offset under the grid instead.
			var localPosition = item.transform.localPosition;
			item.transform.parent = itemsGrid.transform;
			item.transform.localPosition = localPosition;
		}
		// Reposition lays out every child once all of them are parented to the grid.
		itemsGrid.Reposition();
	}

	public override void OnDisappear()
	{
		// appSetting is null if onWillAppear never ran. In that case nothing is stored.
		if (appSetting != null)
		{
			appSetting.Store();
		}
	}

	#region Items

	private List<GameObject> CreateSoundItems()
	{
		var dictionary = AppLocalization.Dictionary;

		var bgmItem = CreateItem<SettingSliderItem>(bgmSliderItemPrefab);
		// Each slider starts from the current AppSetting value. Every change is written back at
		// once, and saving happens only on disappear.
		bgmItem.Initialize(dictionary.AppSettingBGMVolume, dictionary.AppSettingBGMVolumeDescription, appSetting.BgmVolume, _value =>
		{
			appSetting.BgmVolume = _value;
		});

		// 効果音・ボイスは動かした時に見本を鳴らす
		var seItem = CreateItem<SettingSliderSEItem>(seSliderItemPrefab);
		// Adds a sound-preview component to the slider only if it does not already have one.
		AddMissingToSlider<SliderSoundFunction>(seItem.gameObject);
		seItem.Initialize(dictionary.AppSettingSEVolume, dictionary.AppSettingSEVolumeDescription, appSetting.SEVolume, _value =>
		{
			appSetting.SEVolume = _value;
		});

		var voiceItem = CreateItem<SettingSliderVoiceItem>(voiceSliderItemPrefab);
		AddMissingToSlider<SliderVoiceFunction>(voiceItem.gameObject);
		voiceItem.Initialize(dictionary.AppSettingVoiceVolume, dictionary.AppSettingVoiceVolumeDescription, appSetting.VoiceVolume, _value =>
		{
			appSetting.VoiceVolume = _value;
		});

		return new List<GameObject> { bgmItem.gameObject, seItem.gameObject, voiceItem.gameObject };
	}

	private List<GameObject> CreateDeviceItems()
	{
		var dictionary = AppLocalization.Dictionary;

		// 省電力: 0 省電力 / 1 標準 / 2 高画質 (AppSetting.PowerSavingState の順)
		var powerSavingItem = CreateItem<SettingSegmentedButtonItem>(segmentedButtonItemPrefab);
		// The segmented button's index is cast directly to PowerSavingState. The button order must
		// therefore match the enum's numeric order.
		powerSavingItem.Initialize(dictionary.AppSettingPowerSavingSwitch, dictionary.AppSettingPowerSavingSwitchDescription, (int)appSetting.PowerSaving, _index =>
		{
			appSetting.PowerSaving = (AppSetting.PowerSavingState)_index;
		});

		var rotationItem = CreateItem<SettingToggleItem>(toggleItemPrefab);
		// The toggle's state comes from IsRotation. On change, it sets AutoRotation when on and
		// Portrait when off.
		rotationItem.Initialize(dictionary.AppSettingRotationSwitch, dictionary.AppSettingRotationSwitchDescription, appSetting.IsRotation, _value =>
		{
			appSetting.ScreenOrientation = _value ? ScreenOrientation.AutoRotation : ScreenOrientation.Portrait;
		});

		return new List<GameObject> { powerSavingItem.gameObject, rotationItem.gameObject };
	}

	private List<GameObject> CreatePushItems()
	{
		var dictionary = AppLocalization.Dictionary;
		return new List<GameObject>
		{
			CreateToggleItem(dictionary.AppSettingApMaxPush, dictionary.AppSettingApMaxPushDescription, appSetting.ApMaxPush, _value => appSetting.ApMaxPush = _value),
			CreateToggleItem(dictionary.AppSettingLpMaxPush, dictionary.AppSettingLpMaxPushDescription, appSetting.LpMaxPush, _value => appSetting.LpMaxPush = _value),
			CreateToggleItem(dictionary.AppSettingManagementFinishPush, dictionary.AppSettingManagementFinishPushDescription, appSetting.ManagementFinishPush, _value => appSetting.ManagementFinishPush = _value),
		};
	}

	private List<GameObject> CreateQuestItems()
	{
		var dictionary = AppLocalization.Dictionary;
		return new List<GameObject>
		{
			CreateToggleItem(dictionary.AppSettingNoCardEventIfCompleted, dictionary.AppSettingNoCardEventIfCompletedDescription, appSetting.NoCardEventIfCompleted, _value => appSetting.NoCardEventIfCompleted = _value),
			CreateToggleItem(dictionary.AppSettingCharaEventAvailableInEventQuest, dictionary.AppSettingCharaEventAvailableInEventQuestDescription, appSetting.CharaEventAvailableInEventQuest, _value => appSetting.CharaEventAvailableInEventQuest = _value),
		};
	}

	/// <summary>
	/// Shared by the push and quest groups. The item is created from toggleItemPrefab, and onChange
	/// receives each new bool.
	/// </summary>
	private GameObject CreateToggleItem(string title, string description, bool value, Action<bool> onChange)
	{
		var item = CreateItem<SettingToggleItem>(toggleItemPrefab);
		item.Initialize(title, description, value, onChange);
		return item.gameObject;
	}

	/// <summary>
	/// Instantiates the prefab under this controller's own GameObject and returns its T component.
	/// onAppear later moves the object under itemsGrid.
	/// </summary>
	private T CreateItem<T>(T prefab) where T : MonoBehaviour
	{
		var itemObject = GameObjectUtil.CreateGameObject(prefab.gameObject, gameObject);
		return itemObject.GetComponent<T>();
	}

	/// <summary>
	/// 項目のスライダーに見本を鳴らす機能が無ければ付ける
	/// </summary>
	private static void AddMissingToSlider<T>(GameObject item) where T : Component
	{
		// The true argument also finds a slider on an inactive child. An item without a slider
		// gets nothing added.
		var slider = item.GetComponentInChildren<UISlider>(true);
		if (slider != null)
		{
			NGUITools.AddMissingComponent<T>(slider.gameObject);
		}
	}

	#endregion
}
