/*
 * Runs a greeting exchange with one character. On entry it sends a start request with the
 * character id and birthday flag, adds the preloaded main-motions asset to the returned asset
 * dictionary, and loads the event popup animation. It then covers the screen before reporting the
 * transition complete. When shown, it either plays a result already in the response or opens a
 * character event. An event's answer goes back to the server, and the returned result is read and
 * animated; after that it shows the next event or switches away. One
 * StoryCharacterCommunicationController is added on first use and reused afterwards, while the
 * cover methods create, close and replace the shared transition motion and white cover views.
 */
using GameKit;
using System;
using System.Collections.Generic;
using UnityEngine;
using static Loading;

public class GreetingController : AppPrefabController {

	/// <summary>
	/// Keys under which callers put the character id (an int) and the birthday flag (a bool) in the
	/// parameter that onWillAppear reads.
	/// </summary>
	public class ParameterKey {

		public static readonly string CharacterId = "CharacterId";

		public static readonly string IsBirthday = "IsBirthday";
	}


	/// <summary>
	/// Kept from onWillAppear so onAppear can choose between its result and its event.
	/// </summary>
	private GreetingStartResponse response;

	/// <summary>
	/// Assets shared by every story and view shown here, filled from the start response and later
	/// merged with each answer response's assets.
	/// </summary>
	private Dictionary<string, Asset> assetDictionary;

	/// <summary>
	/// Holds the transition animations. It is set only after the popup asset loads in onWillAppear,
	/// and both cover methods read it.
	/// </summary>
	private SsAnimationAsset eventPopupAsset;

	private SsMotionView switchTransitionalMotionView;

	private WhiteCoverView coverView;

	/// <summary>
	/// Set by the first ShowResult or ShowEvent and reused after that, so later calls load new
	/// paragraphs into it instead of adding another controller.
	/// </summary>
	private StoryCharacterCommunicationController characterCommunicationController;

	private int characterId;

	private bool isBirthday;

	public static string PrefabDirPath {

		get {
			return "Prefabs/Greeting";
		}
	}

	public static string PrefabName {

		get {
			return "GreetingController";
		}
	}

	/// <summary>
	/// Completion is reported only after the server call, the popup asset load and the cover
	/// animation have all finished, so the screen is covered when onAppear runs; the same
	/// completion is also handed to CommunicateServerOnWillAppear alongside the success callback.
	/// </summary>
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		characterId = controllerParameter.GetValue<int>(GreetingController.ParameterKey.CharacterId);
		isBirthday = controllerParameter.GetValue<bool>(GreetingController.ParameterKey.IsBirthday);
		GreetingStartRequest request = new GreetingStartRequest(characterId, isBirthday);
		CommunicateServerOnWillAppear(request, delegate(ServerResponse _response) {
			response = _response as GreetingStartResponse;
			assetDictionary = response.AssetDictionary;
			Asset asset = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
			// The indexer adds or overwrites the entry, so a main-motions code already present in
			// the server's assets does not throw.
			assetDictionary[asset.Code] = asset;
			GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventPopup, delegate(Asset _asset) {
				eventPopupAsset = new SsAnimationAsset();
				eventPopupAsset.Initialize(_asset);
				PlayTransitionalAnimationToCover(delegate {
					completion(ControllerTransitionStatus.Completed);
				});
			});
		} , completion);
	}

	/// <summary>
	/// A non-null GreetingResult takes the result path; otherwise the character event opens. In
	/// both cases the cover is lifted afterwards.
	/// </summary>
	public override void onAppear() {
		if (response.GreetingResult != null) {
			ShowResult(response.GreetingResult, response.UserCard);
		}
		else {
			ShowEvent(response.GreetingCharacterEvent, null);
		}
		PlayTransitionalAnimationFromCover(null);
	}

	/// <summary>
	/// When the story finishes reading, completion plays the result animations, then switches away
	/// if NextEvent is null or shows that next event. The first call adds the communication
	/// controller with the result paragraphs as its story; later calls set completion first and
	/// then read the paragraphs into the existing controller.
	/// </summary>
	private void ShowResult(GreetingResult greetingResult, UserCard userCard) {
		Action completion = delegate {
			PlayResultAnimations(greetingResult, userCard, delegate {
				if (greetingResult.NextEvent == null) {
					SwitchReturnController();
				}
				else {
					ShowNextEvent(greetingResult.NextEvent);
				}
			});
		};
		if (characterCommunicationController == null) {
			ControllerParameter parameter = new ControllerParameter();
			Story story = new Story();
			story.Paragraphs = greetingResult.Paragraphs;
			parameter.Add(StoryController.ParameterKey.Story, story);
			parameter.Add(StoryController.ParameterKey.Assets, assetDictionary);
			parameter.Add(StoryController.ParameterKey.IsDataSet, true);
			AppApplication.AddController<StoryCharacterCommunicationController>(parameter, delegate(IController _controller) {
				characterCommunicationController = _controller as StoryCharacterCommunicationController;
				characterCommunicationController.completion = completion;
			}, true, LoadingViewType.None);
		}
		else {
			characterCommunicationController.completion = completion;
			characterCommunicationController.ReadParagraph(greetingResult.Paragraphs, null, assetDictionary);
		}
	}

	/// <summary>
	/// Steps run in order: the result view, then the love rank-up view only when UserCharacterLove
	/// is non-null and RankUpNow is true, then the caller's completion. Each modal closes before
	/// its step finishes, so the views never overlap.
	/// </summary>
	private void PlayResultAnimations(GreetingResult greetingResult, UserCard userCard, Action completion) {
		ActionChainManager chainManager = ActionChainManager.Create(base.gameObject);
		chainManager.Add(delegate(Action _completion) {
			GreetingResultView view = PresentModalView<GreetingResultView>(GreetingResultView.Prefab);
			view.Play(greetingResult, userCard, assetDictionary, delegate {
				view.Close();
				_completion();
			});
		});
		if (greetingResult.UserCharacterLove != null && greetingResult.UserCharacterLove.RankUpNow) {
			chainManager.Add(delegate(Action _completion) {
				CharacterLoveRankUpView view = PresentModalView<CharacterLoveRankUpView>(CharacterLoveRankUpView.Prefab);
				view.Play(greetingResult.UserCharacterLove, delegate {
					view.Close();
					_completion();
				});
			});
		}
		chainManager.Add(delegate() {
			completion.Invoke();
		});
		chainManager.Execute();
	}

	/// <summary>
	/// When reading ends, completion sends the key chosen in the communication controller with the
	/// event type, which leads through SendSelectedKey to ShowResult. onStartRead runs once the
	/// controller is added or, when it is reused, once the characters reload; ShowNextEvent uses it
	/// to move its chain on.
	/// </summary>
	private void ShowEvent(GreetingCharacterEvent greetingCharacterEvent, Action onStartRead) {
		Action completion = delegate {
			SendSelectedKey(characterCommunicationController.SelectedKey, greetingCharacterEvent.Type);
		};
		if (characterCommunicationController == null) {
			ControllerParameter parameter = new ControllerParameter();
			Story story = new Story();
			story.Paragraphs = greetingCharacterEvent.Paragraphs;
			parameter.Add(StoryController.ParameterKey.Story, story);
			parameter.Add(StoryController.ParameterKey.Assets, assetDictionary);
			parameter.Add(StoryCharacterCommunicationController.ParameterKey.QuestEvent, greetingCharacterEvent);
			parameter.Add(StoryController.ParameterKey.IsDataSet, true);
			AppApplication.AddController<StoryCharacterCommunicationController>(parameter, delegate(IController _controller) {
				characterCommunicationController = _controller as StoryCharacterCommunicationController;
				characterCommunicationController.completion = completion;
				if (onStartRead != null) {
					onStartRead.Invoke();
				}
			}, true, LoadingViewType.None);
		}
		else {
			characterCommunicationController.completion = completion;
			characterCommunicationController.ReloadCharacters(greetingCharacterEvent.Paragraphs, assetDictionary, delegate {
				// The controller can be gone by the time the reload callback runs; reading is then
				// skipped, but onStartRead is still invoked.
				if (characterCommunicationController != null) {
					characterCommunicationController.ReadParagraph(greetingCharacterEvent.Paragraphs, greetingCharacterEvent, assetDictionary);
				}
				if (onStartRead != null) {
					onStartRead.Invoke();
				}
			});
		}
	}

	/// <summary>
	/// A Touch event fades in a black cover over 0.5 s, starts the event, then fades out and closes
	/// the cover. Any other type runs the cover transition, plays the special appear view, waits
	/// 0.5 s, starts the event, closes that view and fades out the white cover through
	/// CancelTransition.
	/// </summary>
	private void ShowNextEvent(GreetingCharacterEvent greetingCharacterEvent) {
		ActionChainManager chainManager = ActionChainManager.Create(base.gameObject);
		if (greetingCharacterEvent.Type == QuestEvent.EventType.Touch) {
			// The black cover is presented before the chain runs, so it is in place before its 0.5
			// s fade-in begins.
			BlackCoverView view = PresentModalView<BlackCoverView>(BlackCoverView.Prefab);
			chainManager.Add(delegate(Action _completion) {
				view.FadeIn(0.5f, _completion);
			});
			chainManager.Add(delegate(Action _completion) {
				ShowEvent(greetingCharacterEvent, _completion);
			});
			chainManager.Add(delegate(Action _completion) {
				view.FadeOut(0.5f, _completion);
			});
			chainManager.Add(delegate() {
				if (view != null) {
					view.Close();
				}
			});
		}
		else {
			GreetingSpecialEventAppearView specialView = null;
			chainManager.Add(delegate(Action _completion) {
				PlayTransitionalAnimationToCover(_completion);
			});
			chainManager.Add(delegate(Action _completion) {
				specialView = PresentModalView<GreetingSpecialEventAppearView>(GreetingSpecialEventAppearView.Prefab);
				specialView.Play(_completion);
			});
			chainManager.Wait(0.5f);
			chainManager.Add(delegate(Action _completion) {
				ShowEvent(greetingCharacterEvent, _completion);
			});
			chainManager.Add(delegate() {
				if (specialView != null) {
					specialView.Close();
				}
				CancelTransition(null);
			});
		}
		chainManager.Execute();
	}

	/// <summary>
	/// Sends the chosen key with the character id and birthday flag, and merges the returned assets
	/// into the shared dictionary. If the result has paragraphs, the first one, cast to
	/// StoryParagraph, takes the communication controller's last background before the result is
	/// shown.
	/// </summary>
	private void SendSelectedKey(string selectedKey, QuestEvent.EventType eventType) {
		GreetingChooseAnswerRequest request = new GreetingChooseAnswerRequest(selectedKey, eventType, characterId, isBirthday);
		CommunicateServer(request, delegate(ServerResponse _response) {
			GreetingChooseAnswerResponse response = _response as GreetingChooseAnswerResponse;
			assetDictionary.Merge(response.AssetDictionary);
            List<GameKit.Paragraph> paragraphs = response.GreetingResult.Paragraphs;
			if (paragraphs.Count > 0) {
				(paragraphs[0] as StoryParagraph).Background = characterCommunicationController.LastBackground;
			}
			ShowResult(response.GreetingResult, response.UserCard);
		}, true);
	}

	/// <summary>
	/// Covers the screen first. A birthday greeting goes to CharacterBirthday3rdController with
	/// characterId as the birthday id, and any other greeting goes to MyPageController; the cover
	/// is lifted once the switch completes.
	/// </summary>
	private void SwitchReturnController() {
		PlayTransitionalAnimationToCover(delegate {
			if (isBirthday) {
				ControllerParameter parameterBirthday3rd = new ControllerParameter();
				parameterBirthday3rd.Add(CharacterBirthday3rdController.ParameterKey.CharacterBirthdayId, characterId);
				AppApplication.SwitchController<CharacterBirthday3rdController>(parameterBirthday3rd, delegate {
					PlayTransitionalAnimationFromCover(null);
				}, true, LoadingViewType.Mini);
			}
			else {
				AppApplication.SwitchController<MyPageController>(null, delegate {
					PlayTransitionalAnimationFromCover(null);
				}, true, LoadingViewType.Mini);
			}
		});
	}

	/// <summary>
	/// Closes any earlier motion and cover views so only one pair exists, then plays the
	/// transition_before part. The white cover is added only when that motion ends, and completion,
	/// which may be null, runs after it.
	/// </summary>
	private void PlayTransitionalAnimationToCover(Action completion) {
		if (switchTransitionalMotionView != null) {
			switchTransitionalMotionView.Close();
		}
		if (coverView != null) {
			coverView.Close();
		}
		switchTransitionalMotionView = AppApplication.AddViewOnRootGameObject<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
		Script_SpriteStudio_Root root = eventPopupAsset.GetRootPrefab(GreetingController.PartsRootName.TransitionBefore);
        switchTransitionalMotionView.PlayOnce(root, Vector3.zero, true, delegate {
            coverView = AppApplication.AddViewOnRootGameObject<WhiteCoverView>(WhiteCoverView.Prefab, LayerDefine.LayerDepth.SecondUILayerL9);
            if(completion != null) {
                completion.Invoke();
            }
        });
	}

	/// <summary>
	/// Does nothing, and never calls completion, unless both views exist. The motion view closes at
	/// once, while the cover fades over 0.7 s before closing.
	/// </summary>
	private void CancelTransition(Action completion) {
		if (switchTransitionalMotionView == null || coverView == null) {
			return;
		}
		switchTransitionalMotionView.Close();
		coverView.FadeOut(0.7f, delegate {
			if (coverView != null) {
				coverView.Close();
			}
			if (completion != null) {
				completion.Invoke();
			}
		});
	}

	/// <summary>
	/// Returns without calling completion unless both views exist. Otherwise it plays
	/// transition_after on the same motion view; the cover_white callback closes the white cover
	/// partway through, and the motion view closes when playback ends.
	/// </summary>
	private void PlayTransitionalAnimationFromCover(Action completion) {
		if (switchTransitionalMotionView == null || coverView == null) {
			return;
		}
		Script_SpriteStudio_Root root = eventPopupAsset.GetRootPrefab(GreetingController.PartsRootName.TransitionAfter);
		GameObject gameObject = switchTransitionalMotionView.PlayOnce(root, Vector3.zero, true, delegate {
			if (switchTransitionalMotionView != null) {
				switchTransitionalMotionView.Close();
			}
			if (completion != null) {
				completion.Invoke();
			}
		});
		// Maps the cover_white key to closing the cover; SsMotionUtil attaches this map to the
		// motion object that is playing.
		Dictionary<string, Action> callbackDictionary = new Dictionary<string, Action>();
		Action onAction = delegate {
			if (coverView != null) {
				coverView.Close();
			}
		};
		callbackDictionary.Add(GreetingController.CallbackKey.CoverWhite, onAction);
		SsMotionUtil.SetCallBack(gameObject, callbackDictionary);
	}


	/// <summary>
	/// Part names in the event popup animation for covering and uncovering the screen.
	/// </summary>
	private class PartsRootName {

		public static readonly string TransitionBefore = "transition_before";

		public static readonly string TransitionAfter = "transition_after";
	}


	private class CallbackKey {

		public static readonly string CoverWhite = "cover_white";
	}
}
