/*
 * Plays a quest event as a story in which the player picks an answer. onWillAppear keeps the
 * cards, assets and area responses it is given, fetches the current event, and adds the Live2D
 * main-motions asset from the Story preload before reporting completion. onAppear shows the event
 * title and then adds a StoryCharacterCommunicationController with the event's paragraphs. When an
 * answer is picked, the choice is sent, the result paragraphs and story actions play, and the
 * screen fades to black. It then either returns to QuestController with the stored area data, or
 * starts the next event after a short delay. The fields questEvent, assetDictionary and
 * lastChooseAnswerResponse carry state across these steps.
 */
using UnityEngine;
using GameKit;
using System.Collections.Generic;
using System;

public class QuestEventController : AppPrefabController
{
	public class ParameterKey
	{
		public static readonly string UserCard = "UserCard";
		public static readonly string AllUserCard = "AllUserCard";
		public static readonly string AssetDictionary = "AssetDictionary";
		public static readonly string QuestAreaListResponse = "QuestAreaListResponse";
		public static readonly string QuestAreaSelectResponse = "QuestAreaSelectResponse";
		public static readonly string QuestSelectedAreaIndex = "QuestSelectedAreaIndex";
	}
	static readonly float blackCoverInterval = 1;

	public static string PrefabDirPath { get { return "Prefabs/Quest"; } }
	public static string PrefabName { get { return "QuestEventController"; } }
	public Action Completion { get; set; }
	List<UserCard> allUserCards;
	UserCard eventUserCard;
	QuestEvent questEvent;
	UserCurrentQuest userCurrentQuest;
	Dictionary<string, Asset> assetDictionary;
	Dictionary<string, Asset> questAssetDictionary;
	QuestAreaListResponse areaListResponse;
	QuestAreaSelectResponse areaSelectResponse;
	/// <summary>
	/// Nullable, and passed back unchanged to QuestController as SelectedAreaIndex.
	/// </summary>
	int? questSelectedAreaIndex;

	[SerializeField] QuestEventView eventView;
	BlackCoverView blackCoverView;
	QuestEventChooseAnswerResponse lastChooseAnswerResponse;

	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		// These values are only passed back to QuestController or used for the views; none of them
		// is sent to the server here.
		allUserCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.AllUserCard);
		eventUserCard = controllerParameter.GetValue<UserCard>(ParameterKey.UserCard);
		questAssetDictionary = controllerParameter.GetValue<Dictionary<string, Asset>>(ParameterKey.AssetDictionary);
		areaListResponse = controllerParameter.GetValue<QuestAreaListResponse>(ParameterKey.QuestAreaListResponse);
		areaSelectResponse = controllerParameter.GetValue<QuestAreaSelectResponse>(ParameterKey.QuestAreaSelectResponse);
		questSelectedAreaIndex = controllerParameter.GetValue<int?>(ParameterKey.QuestSelectedAreaIndex);
		var request = new QuestEventRequest();
		CommunicateServerOnWillAppear(request, (_response) => {
			QuestEventResponse response = _response as QuestEventResponse;
			// Live2Dのモデル設定のjsonだけ Story用も使うため増やしておく
			assetDictionary = response.AssetDictionary;
			questEvent = response.QuestEvent;
			userCurrentQuest = response.UserCurrentQuest;
			Service<PreloadAssetService>.SharedInstance.SwitchOnWillAppear(PreloadAssetCodeLists.Story, (_assets) => {
				// Dictionary.Add throws if the response already holds this key; completion is
				// reported only after both the server call and the preload have finished.
				assetDictionary.Add(PreloadAssetCodes.Live2DMainmotions, _assets[PreloadAssetCodes.Live2DMainmotions]);
				completion(ControllerTransitionStatus.Completed);
			}, completion);
		}, completion);
	}

	public override void onAppear()
	{
		// The event view uses the assets passed in, while the story uses the dictionary built from
		// the server response.
		eventView.Initialize(eventUserCard, questAssetDictionary);
		
		var eventTransitionView = PresentModalView<QuestEventTransitionView>(QuestEventTransitionView.Prefab);
		eventTransitionView.Initialize(userCurrentQuest, questEvent, allUserCards);
		// The first callback starts the story and hands it the transition's completion; the second
		// one closes the transition view.
		eventTransitionView.ShowEventTitle((_completion) => StartStory(_completion), () => {
			eventTransitionView.Close();
		});
	}

	public void StartStory(Action completion)
	{
		Story story = new Story();
		story.Paragraphs = questEvent.Paragraphs;
		// The caller's completion runs only once the story controller has been added.
		ShowCharacterCommunication(questEvent, assetDictionary, () => {
			completion();
		});
	}

	private void ShowCharacterCommunication(QuestEvent questEvent, Dictionary<string, Asset> assets, Action switchCompletion)
	{
		ControllerParameter parameter = new ControllerParameter();
		Story story = new Story();
		story.Paragraphs = questEvent.Paragraphs;
		parameter.Add(StoryController.ParameterKey.Story, story);
		parameter.Add(StoryController.ParameterKey.Assets, assets);
		parameter.Add(StoryCharacterCommunicationController.ParameterKey.QuestEvent, questEvent);
		parameter.Add(StoryController.ParameterKey.IsDataSet, true);
		
		AppApplication.AddController<StoryCharacterCommunicationController>(parameter, (_controller) => {
			var controller = _controller as StoryCharacterCommunicationController;
			// Finishing the first pass of the story sends the chosen answer; this completion is
			// replaced in SendSelectedKey before the result paragraphs are read.
			controller.completion = () => {
				SendSelectedKey(controller);
			};
			// switchCompletion may be null, and it runs after the completion has been wired.
			if (switchCompletion != null) {
				switchCompletion();
			}
		});
	}

	private void SendSelectedKey(StoryCharacterCommunicationController characterCommunicationController)
	{
		// 基本的にFader以降の文章でしか立ち絵が変わることが無い
		List<string> lazyAssetCodes = new List<string>();
		// Collects every character key in CharaPositions without duplicates and skips paragraphs
		// that have none, e.g. {A,B} and {B,C} give [A,B,C].
		foreach (StoryParagraph paragraph in questEvent.Paragraphs) {
			if (paragraph.CharaPositions == null) continue;
			foreach (var pair in paragraph.CharaPositions) {
				if (lazyAssetCodes.IndexOf(pair.Key) < 0) {
					lazyAssetCodes.Add(pair.Key);
				}
			}
		}
		string selectedKey = characterCommunicationController.SelectedKey;
		var request = new QuestEventChooseAnswerRequest(selectedKey);
		request.LazyAssetCodes = lazyAssetCodes;
		CommunicateServer(request, (_response) => {
			QuestEventChooseAnswerResponse response = _response as QuestEventChooseAnswerResponse;
			// Kept in a field so that StartNextStory can read NextEvent after the delayed Invoke.
			lastChooseAnswerResponse = response;
			List<Paragraph> paragraphs = response.QuestEventResult.Paragraphs;
			// 背景切り替え演出情報はテキストから引き継ぐ
			if (paragraphs.Count > 0) {
				(paragraphs[0] as StoryParagraph).Background = characterCommunicationController.LastBackground;
			}

			// Replaces the completion, so finishing the result paragraphs plays the story actions
			// instead of sending the answer again.
			characterCommunicationController.completion = () => {
				// Touch is turned off so the player cannot advance while the story actions play.
				characterCommunicationController.SetTouchable(false);
				eventView.PlayStoryActions(lastChooseAnswerResponse.QuestEventResult, () => {
					// 暗転させたりクエスト画面に戻す処理
					blackCoverView = PresentModalView<BlackCoverView>(BlackCoverView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
					blackCoverView.FadeIn(0.5f, ()=>{
						// With no next event, the player goes back to the quest screen with the
						// saved area responses and the updated current quest, and stopped audio
						// assets are kept.
						if (response.QuestEventResult.NextEvent == null) {
							var parameter1 = new ControllerParameter{
								{ QuestController.ParameterKey.QuestAreaSelectResponse, areaSelectResponse },
								{ QuestController.ParameterKey.QuestAreaListResponse, areaListResponse },
								{ QuestController.ParameterKey.UserCurrentQuest, response.UserCurrentQuest },
								{ QuestController.ParameterKey.SelectedAreaIndex, questSelectedAreaIndex },
								{ AppPrefabController.ParameterKey.IsKeepStoppedAudioAssets, true }
							};
							AppApplication.SwitchController<QuestController>(parameter1, (_controller) => {}, true, Loading.LoadingViewType.Normal);
						}
						else {
							// 次のイベントに使用するライブモデルやマップ画像を記録
							assetDictionary = characterCommunicationController.AssetDictionary;
							AppApplication.RemoveController(characterCommunicationController);
								// Invoke finds the method by name, so this string must match
								// StartNextStory.
								Invoke("StartNextStory", 0.1f);
						}
					});
				});
			};
			// Reading the result paragraphs ends in the completion set just above.
			characterCommunicationController.ReadParagraph(paragraphs, null, response.AssetDictionary);
		}, true);
	}

	private void StartNextStory()
	{
		// Replacing questEvent makes StartStory, and later SendSelectedKey, work on the next
		// event, so a chain of events can repeat through this loop.
		questEvent = lastChooseAnswerResponse.QuestEventResult.NextEvent;

		var eventTransitionView = PresentModalView<QuestEventTransitionView>(QuestEventTransitionView.Prefab);
		eventTransitionView.Initialize(userCurrentQuest, questEvent, allUserCards);
		eventTransitionView.ShowEventTitle((_completion) => {
			// The black cover stays up until the title's first callback, which hides the switch
			// between events.
			if (blackCoverView != null) { blackCoverView.Close(); }
			StartStory(_completion);
		}, () => {
			eventTransitionView.Close();
		});
	}
}
