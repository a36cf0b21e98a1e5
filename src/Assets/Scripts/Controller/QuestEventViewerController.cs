/*
 * A developer screen that replays card events and character events by an id typed into input
 * fields. onWillAppear stores the parameter and preloads the Story asset list, keeping only the
 * Live2D main motions, which are merged into each server asset dictionary. The play buttons fetch
 * event data, and StartEvent replaces any earlier StoryCharacterCommunicationController and
 * touch-blocking PlainView. When an answer is picked, ChooseAnswer requests the result and reads
 * the paragraphs for the chosen result type. Card events also get a scroll list with one button
 * per event, and each button restarts with that event and result type.
 */
using UnityEngine;
using GameKit;
using System;
using System.Collections.Generic;

public class QuestEventViewerController : AppPrefabController
{
	// MARK: - パス系情報
	
	public static string PrefabDirPath { get { return "Prefabs/Dev"; } }
	public static string PrefabName { get { return "QuestEventViewerController"; } }



	// MARK: - 定義

	public class ParameterKey
	{
		public static readonly string CardEventSummaryId = "CardEventSummaryId";
		public static readonly string CharacterEventId = "CharacterEventId";
	}



	// MARK: - プロパティ

	[SerializeField] UIInput cardEventSummaryId;
	[SerializeField] UIInput characterEventId;
	[SerializeField] GameObject cardEventUI;
	[SerializeField] ListScrollView cardEventButtonScrollView;
	[SerializeField] GameObject cardEventButtonScrollViewItemPrefab;
	[SerializeField] GameObject characterEventUI;
	/// <summary>
	/// Kept from onWillAppear so that onAppear can fill the inputs.
	/// </summary>
	ControllerParameter parameter;
	Dictionary<string, Asset> preloadAssetDictionary;
	Dictionary<string, Asset> assetDictionary;
	StoryCharacterCommunicationController controller;
	QuestEvent questEvent;
	/// <summary>
	/// Selects which entry of TypeIdParagraphsMap is read; StartEvent sets it to 1 unless a
	/// card-event button passes another value.
	/// </summary>
	int resultTypeId;
	/// <summary>
	/// Decides which result request ChooseAnswer sends, and whether the character UI comes back
	/// afterwards.
	/// </summary>
	bool isCardEvent;
	PlainView touchRestrictView;



	// MARK: - 画面遷移時の処理

	public override void  onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		parameter = controllerParameter;
		
		Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Story, (_assets) => {
			preloadAssetDictionary = new Dictionary<string, Asset>();
			preloadAssetDictionary.Add(PreloadAssetCodes.Live2DMainmotions, _assets[PreloadAssetCodes.Live2DMainmotions]);
			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}
	
	public override void  onAppear()
	{
		if (cardEventSummaryId != null) {
			// The input shows the id passed in as text.
			cardEventSummaryId.value = parameter.GetValue<int>(ParameterKey.CardEventSummaryId).ToString();
		}

		if (characterEventId != null) {
			characterEventId.value = parameter.GetValue<int>(ParameterKey.CharacterEventId).ToString();
		}
	}

	public void OnClickCardEventPlayButton()
	{
		// int.Parse throws when the input is not an integer.
		int cardEventSummaryId = int.Parse(this.cardEventSummaryId.value);
		DevQuestCardEventRequest request = new DevQuestCardEventRequest(cardEventSummaryId);
		
		CommunicateServer(request, (_response) => {
			DevQuestCardEventResponse response = _response as DevQuestCardEventResponse;

			assetDictionary = response.AssetDictionary;
			// Combines the preloaded Live2D motions with the response assets; this field is reused
			// later by the card-event buttons.
			DictionaryExtentions.Merge(assetDictionary, preloadAssetDictionary);

			// Must be set before the story starts, so that ChooseAnswer sends the card-event
			// result request.
			isCardEvent = true;
			ShowCardEventView(response.QuestEvents);
			// The first event starts at once with result type 1; the response must hold at least
			// one event.
			StartEvent(response.QuestEvents[0], assetDictionary);
		});
	}
	
	public void OnClickCharacterEventPlayButton()
	{
		int characterEventId = int.Parse(this.characterEventId.value);
		PlayCharacterEvent(characterEventId);
	}
    public void OnClickNextCharacterEventPlayButton()
    {
		// Advances the typed id by one, e.g. 41 becomes 42, and writes it back before playing.
		int characterEventId = int.Parse(this.characterEventId.value) + 1;
		this.characterEventId.value = characterEventId.ToString();
		PlayCharacterEvent(characterEventId);
    }

    private void PlayCharacterEvent(int requestCharacterEventId)
    {
        // Hidden while playing, and shown again by the completion set in ChooseAnswer.
        characterEventUI.gameObject.SetActive(false);
        DevQuestCharacterEventRequest request = new DevQuestCharacterEventRequest(requestCharacterEventId);

        CommunicateServer(request, (_response) => {
            DevQuestCharacterEventResponse response = _response as DevQuestCharacterEventResponse;
            // This local shadows the field, so the card-event field keeps its own dictionary.
            Dictionary<string, Asset> assetDictionary = response.AssetDictionary;
            DictionaryExtentions.Merge(assetDictionary, preloadAssetDictionary);

            isCardEvent = false;

            StartEvent(response.QuestEvent, assetDictionary);
        });
    }

	private void StartEvent(QuestEvent questEvent, Dictionary<string, Asset> assetDictionary, int resultTypeId = 1)
	{
		// Any earlier story controller is removed, so only one plays at a time.
		if (controller != null) {
			AppApplication.RemoveController(controller);
		}
		this.questEvent = questEvent;
		this.resultTypeId = resultTypeId;
		
		ControllerParameter parameter = new ControllerParameter();
		Story story = new Story();
		story.Paragraphs = questEvent.Paragraphs;
		parameter.Add(StoryController.ParameterKey.Story, story);
		parameter.Add(StoryController.ParameterKey.Assets, assetDictionary);
		parameter.Add(StoryCharacterCommunicationController.ParameterKey.QuestEvent, questEvent);
		parameter.Add(StoryController.ParameterKey.IsDataSet, true);

		AppApplication.AddController<StoryCharacterCommunicationController>(parameter, (_controller) => {
			controller = _controller as StoryCharacterCommunicationController;
			// When the story finishes, the chosen key is sent together with this controller.
			controller.completion = () => {
				ChooseAnswer(controller.SelectedKey, controller);
			};
		});

		// The previous blocking view is closed before a new one is shown at UILayerL9.
		if (touchRestrictView != null) {
			touchRestrictView.Close();
		}
		touchRestrictView = PresentModalView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.UILayerL9);
	}

	private void ChooseAnswer(string selectedAnswerKey, StoryCharacterCommunicationController controller)
	{
		ServerRequest request = null;
		if (isCardEvent) {
			// Card-event results also carry the event's summary id.
			request = new DevQuestCardEventResultRequest(questEvent.Summary.Id, questEvent.Id, selectedAnswerKey);
		}
		else {
			request = new DevQuestCharacterEventResultRequest(questEvent.Id, selectedAnswerKey);
		}

		CommunicateServer(request, (_response) => {
			QuestEventChooseAnswerResponse response = _response as QuestEventChooseAnswerResponse;
			List<Paragraph> paragraphs = null;
			// For example, result type 2 reads the paragraphs under key 2, and a missing key falls
			// back to the default Paragraphs.
			if (response.QuestEventResult.TypeIdParagraphsMap.ContainsKey(resultTypeId)) {
				paragraphs = response.QuestEventResult.TypeIdParagraphsMap[resultTypeId];
			}
			else {
				paragraphs = response.QuestEventResult.Paragraphs;
			}
			controller.ReadParagraph(paragraphs, null, response.AssetDictionary);
		});

		// Set before the server answers, so finishing the result paragraphs brings the character
		// UI back only for character events.
		controller.completion = () => {
			if (!isCardEvent) {
				this.characterEventUI.gameObject.SetActive(true);
			}
		};
	}

	private void ShowCardEventView(List<QuestEvent> questEvents)
	{
		cardEventUI.gameObject.SetActive(true);
		List<UIWidget> widgetList = new List<UIWidget>();
		for (int i = 0; i < questEvents.Count; i++) {
			// Creates one list item per event and gives it the event's index.
			GameObject gameObject = GameObjectUtil.CreateGameObject(cardEventButtonScrollViewItemPrefab, base.gameObject);
			QuestEventViewerCardEventScrollViewItem scrollViewItem = gameObject.GetComponent<QuestEventViewerCardEventScrollViewItem>();
			scrollViewItem.Initialize(questEvents[i], i, (_questEvent, _resultTypeId) => {
				// Uses the field dictionary from the last card-event response.
				StartEvent(_questEvent, this.assetDictionary, _resultTypeId);
			});
			widgetList.Add(scrollViewItem.Widget);
		}
		// widgetList[0] needs at least one event.
		this.cardEventButtonScrollView.Initialize(widgetList, widgetList[0]);
	}
	
	public void OnClickBack()
	{
		cardEventUI.gameObject.SetActive(false);
		characterEventUI.gameObject.SetActive(false);
		// The blocking view is closed only when a story controller exists.
		if (controller != null) {
			AppApplication.RemoveController(controller);
			if (touchRestrictView != null){ 
				touchRestrictView.Close();
			}
		}
	}
}
