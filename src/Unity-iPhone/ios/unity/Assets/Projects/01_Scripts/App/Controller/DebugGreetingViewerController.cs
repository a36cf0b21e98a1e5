/*
 * Debug viewer for greeting conversations. onWillAppear loads all greeting result ids. onAppear
 * groups them by the text before the first underscore into a character selector; choosing a
 * character narrows the id selector, and choosing an id fills the id input. Playing a result
 * fetches it and shows it in a StoryCharacterCommunicationController added alongside this screen.
 * Playing a character event adds a new such controller; its completion fetches the result for the
 * key the player selected and shows it in that same controller. Errors the server reports as an
 * app message are shown in a dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugGreetingViewerController : AppPrefabController
{
	/// Prefabのパス
	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }

	/// Prefabの名前
	public static string PrefabName { get { return "GreetingViewerController"; } }

	[SerializeField]
	private UIInput greetingResultUniqueId = null;
	[SerializeField]
	private UIInput greetingCharacterEventId = null;

	[SerializeField]
	private PopupTextSelector characterSelector = null;

	[SerializeField]
	private PopupTextSelector uniqueIdSelector = null;

	/// <summary>
	/// The conversation controller in use. The AddController callbacks set it, and ShowResult
	/// reuses it when it is non-null.
	/// </summary>
	private StoryCharacterCommunicationController characterCommunicationController;

	private List<string> uniqueIds;

	// controllerパラメータ、create or update後、最初のnext時
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		var request = new DevGreetingResultUniqueIdsRequest();
		CommunicateServerOnWillAppear(request, (ServerResponse _response) =>
		{
			var response = _response as DevGreetingResultUniqueIdsResponse;
			uniqueIds = response.GreetingResultUniqueIds;

			// 完了
			completion(GameKit.ControllerTransitionStatus.Completed);
		}, completion);
	}

	// 画面描画直前
	public override void onAppear()
	{
		List<string> characterNames = new List<string>();

		// Character names keep first-seen order without repeats; for example, ids "aoi_01" and
		// "aoi_02" both give "aoi". An id with no underscore is used whole.
		foreach (var uniqueId in uniqueIds)
		{
			var splittedUniqueId = uniqueId.Split('_');
			string characterName = splittedUniqueId[0];

			if (!characterNames.Contains(characterName))
			{
				characterNames.Add(characterName);
			}
		}

		characterSelector.Initialize(characterNames, false, null, null, (string _selectedText) =>
		{
			List<string> filteredUniqueIds = new List<string>();

			foreach (var uniqueId in uniqueIds)
			{
				// Keeps the ids that start with the selected text, skipping repeats, and rebuilds
				// the id selector with them.
				if (!filteredUniqueIds.Contains(uniqueId))
				{
					if (uniqueId.StartsWith(_selectedText))
					{
						filteredUniqueIds.Add(uniqueId);
					}
				}
			}

			InitializeUniqueIdSelector(filteredUniqueIds);
		});

		// Starts with the full list, so an id can be picked before a character is chosen.
		InitializeUniqueIdSelector(uniqueIds);
	}

	private void InitializeUniqueIdSelector(List<string> uniqueIds)
	{
		uniqueIdSelector.Initialize(uniqueIds, false, null, null, (string _selectedText) => {
			greetingResultUniqueId.value = _selectedText;
		});
	}

	private void ShowResult(GreetingResult greetingResult, Dictionary<string, Asset> assetDictionary)
	{
		// Live2Dはローカルで取得
		var live2DMotionAsset = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
		// The preloaded Live2D motion asset is added to the given dictionary under its own code,
		// overwriting any entry with that code.
		assetDictionary[live2DMotionAsset.Code] = live2DMotionAsset;

		Action completion = () =>
		{
			if (characterCommunicationController != null)
			{
				AppApplication.RemoveController(characterCommunicationController);
			}
		};

		// Controllerが追加されてないものは追加する
		if (characterCommunicationController == null)
		{
			// 作成
			var controllerParameter = new GameKit.ControllerParameter();

			var story = new Story();
			story.Paragraphs = greetingResult.Paragraphs;

			controllerParameter.Add(StoryController.ParameterKey.Story, story);
			controllerParameter.Add(StoryController.ParameterKey.Assets, assetDictionary);
			// こいつでLoadingが起きないようにする
			controllerParameter.Add(StoryController.ParameterKey.IsDataSet, true);

			// Added with LoadingViewType.None; the callback stores the new controller and attaches
			// completion to it.
			AppApplication.AddController<StoryCharacterCommunicationController>(controllerParameter,
																								_controller =>
			{
				characterCommunicationController = _controller as StoryCharacterCommunicationController;
				characterCommunicationController.completion = completion;
			}, true, Loading.LoadingViewType.None);
		}
		else
		{
			// コントローラーが存在していた場合
			characterCommunicationController.completion = completion;
			// Backに入っていた場合、Show中だったら競合する可能性がある。
			characterCommunicationController.ReadParagraph(greetingResult.Paragraphs, null, assetDictionary);
		}
	}

	private void ShowEvent(GreetingCharacterEvent greetingCharacterEvent, Dictionary<string, Asset> assetDictionary)
	{
		// After the event is read, the key chosen in the conversation is fetched as a greeting
		// result. ShowResult plays it in this same controller, because the field is already set.
		Action completion = () =>
		{
			// 読了後はGreetingResultの結果が表示される
			LoadAndShowGreetingResult(characterCommunicationController.SelectedKey);
		};

		// 作成
		var controllerParameter = new GameKit.ControllerParameter();

		var story = new Story();
		story.Paragraphs = greetingCharacterEvent.Paragraphs;

		controllerParameter.Add(StoryController.ParameterKey.Story, story);

		// Live2Dはローカルで取得
		var live2DMotionAsset = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
		assetDictionary[live2DMotionAsset.Code] = live2DMotionAsset;

		controllerParameter.Add(StoryController.ParameterKey.Assets, assetDictionary);
		controllerParameter.Add(StoryCharacterCommunicationController.ParameterKey.QuestEvent, greetingCharacterEvent);
		controllerParameter.Add(StoryController.ParameterKey.IsDataSet, true);

		// A new controller is added on every call, and the field's reference is replaced.
		AppApplication.AddController<StoryCharacterCommunicationController>(controllerParameter,
																							_controller =>
		{
			characterCommunicationController = _controller as StoryCharacterCommunicationController;
			characterCommunicationController.completion = completion;
		}, true, Loading.LoadingViewType.None);
	}

	private void LoadAndShowGreetingResult(string uniqueId)
	{
		var request = new DevGreetingResultRequest(uniqueId);

		CommunicateServer(request, (ServerResponse _response) => {
			var response = _response as GreetingStartResponse;
			// A response with neither a result nor an app message does nothing.
			if (response.GreetingResult != null)
			{
				ShowResult(response.GreetingResult, response.AssetDictionary);
			}
			// エラー文言が入っていた場合
			else if (!String.IsNullOrEmpty(response.AppMessage))
			{
				// App側からのメッセージがあった場合
				ShowDialogView(response.AppMessage, null, null, null);
			}
		});
	}

	// event
	public void OnClickGreetingResultPlayButton()
	{
		var text = greetingResultUniqueId.value;
		// Surrounding whitespace is trimmed from the typed id before the request.
		LoadAndShowGreetingResult(text.Trim());
	}

	public void OnClickGreetingCharacterEventPlayButton()
	{
		int greetingCharacterEvendId = 1;

		// Input that isn't an integer sends no request.
		if (int.TryParse(greetingCharacterEventId.value.Trim(), out greetingCharacterEvendId))
		{
			{
				var request = new DevGreetingCharacterEventRequest(greetingCharacterEvendId);

				CommunicateServer(request, (ServerResponse _response) =>
				{
					var response = _response as GreetingStartResponse;
					if (response.GreetingCharacterEvent != null)
					{
						ShowEvent(response.GreetingCharacterEvent, response.AssetDictionary);
					}
					// エラー文言が入っていた場合
					else if (!String.IsNullOrEmpty(response.AppMessage))
					{
						// App側からのメッセージがあった場合
						ShowDialogView(response.AppMessage, null, null, null);
					}
				});
			}
		}
	}
}
