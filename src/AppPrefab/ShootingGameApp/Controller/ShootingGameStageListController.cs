/*
 * Lists the stages of one shooting game with story entries around them, and runs stories and
 * stages as stacked controllers behind a white cover transition. onWillAppear reads the game id,
 * fetches the game detail, prepares the game audio player and adds the transition animator.
 * onAppear builds the scroll list and shows a title view whose button either starts the next stage
 * or just closes. PlayStory and PlayStage each chain these steps: cover, close the title, run the
 * child controllers, uncover, then restore touch and BGM. shootingGameUser is replaced after each
 * stage, and the list is rebuilt when the user's next stage id changes.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class ShootingGameStageListController : AppPrefabController
{
	public class ParameterKey
	{
		/// <summary>
		/// Key under which the caller must store the int game id that onWillAppear reads.
		/// </summary>
		public static readonly string GameId = "GameId";
	}
	
	[SerializeField]
	private ListScrollView scrollView;
	[SerializeField]
	private UIWidget storyScrollViewItemPrefab;
	[SerializeField]
	private UIWidget stageScrollViewItemPrefab;

	/// <summary>
	/// Set in onWillAppear and read by every later method, so none of them may run before the
	/// server call succeeds.
	/// </summary>
	ShootingGameDetailResponse response;
	/// <summary>
	/// Starts as the response's user and is overwritten with the stage controller's user each time
	/// a stage ends, so later stage starts and list rebuilds see the latest progress.
	/// </summary>
	ShootingGameUser         shootingGameUser;

	WhiteTransitionAnimator transitionAnimator;
	ShootingGameTitleView   titleView;
	/// <summary>
	/// Blocking view created lazily by BeginTouchDefense; it stays null until the first story or
	/// stage play.
	/// </summary>
	PlainView               touchDefenseView;

	public ShootingGameStageListController()
	{
	}

	// get prefab
	public static string PrefabDirPath
	{
		get { return "Prefabs/ShootingGame"; }
	}

	public static string PrefabName
	{
		get { return "ShootingGameStageListController"; }
	}
	
	// asset
	public override void onWillAppear(ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion)
	{
		int gameId = controllerParameter.GetValue<int>(ParameterKey.GameId);
		ShootingGameDetailRequest request = new ShootingGameDetailRequest(gameId);
		CommunicateServerOnWillAppear(request, (_response) => {
			response = _response as ShootingGameDetailResponse;
			shootingGameUser = response.ShootingGameUser;

			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.Initialize(response.ShootingGame);

			// Added during onWillAppear so the animator exists before any story or stage can play.
			// It is initialized with a modal layer depth.
			transitionAnimator = gameObject.AddComponent<WhiteTransitionAnimator>();
			transitionAnimator.Initialize(LayerDefine.LayerDepth.ModalLayerL9);

			completion(ControllerTransitionStatus.Completed);
		}, completion);
	}

	public override void onAppear()
	{
		// Back key handling is suspended while this screen is shown and resumed in OnDisappear.
		Service<BackKeyService>.SharedInstance.IsSuspended = true;

		UIUtil.TrySetTexture(backgroundTexture, response.AssetDictionary, response.ShootingGame.BackgroundTextureAssetCode);

		// スクロールビュー生成
		SetUpScrollView();

		titleView = PresentModalView<ShootingGameTitleView>(ShootingGameTitleView.Prefab);
		titleView.Initialize(response.ShootingGame.TitleTextureAssetCode, response.AssetDictionary, () => {
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayOKSE();

			// With ForcePlayNextStage, the title tap starts the stage mapped by the user's
			// NextStageId right away. PlayStage then closes the title view itself once the cover
			// is up.
			if(response.ForcePlayNextStage) {
				PlayStage(response.ShootingGameStageMap[shootingGameUser.NextStageId]);
			} else {
				titleView.Close();
			}
		});
	}

	public override void OnDisappear()
	{
		Service<BackKeyService>.SharedInstance.IsSuspended = false;
	}

	public override void PlayBGM()
	{
		// Uses the controller's default BGM when the game defines no BGM asset code.
		if(string.IsNullOrEmpty(response.ShootingGame.BgmAssetCode)) {
			base.PlayBGM();
		} else {
			CommonAudioPlayer.PlayBGM(response.ShootingGame.BgmAssetCode);
		}
	}

	void SetUpScrollView()
	{
		// For each stage in the map's value order, items are added as: before story, stage, after
		// story.
		List<UIWidget> items = new List<UIWidget>();
		// roadCount is the 1-based position of the current stage and picks the road end pieces.
		// Example: with 3 stages, the first stage's before story gets Left, the third stage's
		// after story gets Right, and every other story item gets Center.
		int roadCount = 1;
		foreach(ShootingGameStage shootingGameStage in response.ShootingGameStageMap.Values) {
			if(shootingGameStage.HasBeforeStory) {
				ShootingGameStoryScrollViewItem.Settings settings = new ShootingGameStoryScrollViewItem.Settings();
				settings.StoryType = ShootingGameStoryScrollViewItem.StoryType.Before;
				settings.RoadType  = ShootingGameStoryScrollViewItem.RoadType.Center;

				if(roadCount == 1) {
					settings.RoadType = ShootingGameStoryScrollViewItem.RoadType.Left;
				}
				
				UIWidget storyItem = CreateStoryScrollViewItem(shootingGameStage, settings, shootingGameStage.BeforeStoryId);
				items.Add(storyItem);
			}

			UIWidget stageItem = CreateStageScrollViewItem(shootingGameStage);
			items.Add(stageItem);

			if(shootingGameStage.HasAfterStory) {
				ShootingGameStoryScrollViewItem.Settings settings = new ShootingGameStoryScrollViewItem.Settings();
				settings.StoryType = ShootingGameStoryScrollViewItem.StoryType.After;
				settings.RoadType  = ShootingGameStoryScrollViewItem.RoadType.Center;

				if(roadCount == response.ShootingGameStageMap.Count) {
					settings.RoadType = ShootingGameStoryScrollViewItem.RoadType.Right;
				}
				
				UIWidget storyItem = CreateStoryScrollViewItem(shootingGameStage, settings, shootingGameStage.AfterStoryId);
				items.Add(storyItem);
			}

			roadCount++;
		}
		
		// Also called from PlayStage after progress changes; items are built from the current
		// shootingGameUser.
		scrollView.Initialize(items);
	}

	UIWidget CreateStoryScrollViewItem(ShootingGameStage shootingGameStage, ShootingGameStoryScrollViewItem.Settings settings, int storyId)
	{
		// Instantiated under the scroll view's game object. The tap handler captures storyId, so
		// each item plays its own story.
		GameObject item = GameObjectUtil.CreateGameObject(storyScrollViewItemPrefab.gameObject, scrollView.gameObject);
		ShootingGameStoryScrollViewItem scrollViewItem = item.GetComponent<ShootingGameStoryScrollViewItem>();
		scrollViewItem.Initialize(shootingGameStage, shootingGameUser, settings, response.AssetDictionary, () => {
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayTapSE();
			PlayStory(storyId);
		});
		return item.GetComponent<UIWidget>();
	}
	
	UIWidget CreateStageScrollViewItem(ShootingGameStage shootingGameStage)
	{
		GameObject item = GameObjectUtil.CreateGameObject(stageScrollViewItemPrefab.gameObject, scrollView.gameObject);
		ShootingGameStageScrollViewItem scrollViewItem = item.GetComponent<ShootingGameStageScrollViewItem>();
		scrollViewItem.Initialize(shootingGameStage, shootingGameUser, response.AssetDictionary, () => {
			SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayTapSE();
			PlayStage(shootingGameStage);
		});
		return item.GetComponent<UIWidget>();
	}

	/// <summary>
	/// Adds a story controller on top of this one; when it is ready, the story starts and the
	/// screen uncovers. When it finishes, touch on it is disabled, the screen is covered, the
	/// controller is removed, and only then is completion called, so the caller continues with the
	/// screen still covered.
	/// </summary>
	private void PlayStoryBlock(int storyId, Action completion)
	{
		ControllerParameter param = new ControllerParameter();
		Story story = new Story();
		story.Id = storyId;
		param.Add(StoryController.ParameterKey.Story, story);
		AppApplication.AddController<StoryLoginStyleController>(param, (_controller) => {
			StoryLoginStyleController controller = _controller as StoryLoginStyleController;
			controller.OnReadyToPlayStory = () => {
				controller.PlayStory();
				transitionAnimator.PlayFromCover();
			};
			controller.completion = () => {
				controller.SetTouchable(false);
				transitionAnimator.PlayToCover(() => {
					AppApplication.RemoveController(controller);
					if(completion != null) {
						completion();
					}
				});
			};
		}, true, Loading.LoadingViewType.Mini);
	}

	/// <summary>
	/// Blocks touches, covers, closes the title if present, runs the story and uncovers. It then
	/// unblocks touches, restarts this screen's BGM and calls the optional completion. Each step
	/// waits for the previous step's callback.
	/// </summary>
	public void PlayStory(int storyId, Action completion = null)
	{
		BeginTouchDefense();
		ActionChainManager chain = ActionChainManager.Create(gameObject);
		chain.Add((_completion) => {
			transitionAnimator.PlayToCover(_completion);
		});
		chain.Add(() => {
			if(titleView != null) {
				titleView.Close();
			}
		});
		chain.Add((_completion) => {
			PlayStoryBlock(storyId, _completion);
		});
		chain.Add((_completion) => {
			transitionAnimator.PlayFromCover(_completion);
		});
		chain.Add(() => {
			EndTouchDefense();
			PlayBGM();
			if(completion != null) {
				completion();
			}
		});
		chain.Execute();
	}

	/// <summary>
	/// Runs one stage controller; completion receives the finished controller so the caller can
	/// read its results. If the player chooses continue, the same parameter is reused with the
	/// chosen ship id and the stage plays again recursively before completion is called.
	/// </summary>
	private void PlayStageBlock(ControllerParameter param, ShootingGameStage shootingGameStage, Action<ShootingGameStageController> completion)
	{
		AppApplication.AddController<ShootingGameStageController>(param, (_controller) => {
			ShootingGameStageController controller = _controller as ShootingGameStageController;
			controller.OnReadyToPlay = () => {
				transitionAnimator.PlayFromCover();
			};
			controller.Completion = () => {
				// Copies the user state out of the stage controller before that controller is
				// removed.
				shootingGameUser = controller.ShootingGameUser;

				transitionAnimator.PlayToCover(() => {
					if(controller.IsContinueSelected) {
						param[ShootingGameStageController.ParameterKey.PlayerShipId] = controller.PlayerShipId;

						// ステージプレイ繰り返し
						PlayStageBlock(param, shootingGameStage, completion);
					} else {
						completion(controller);
					}

					AppApplication.RemoveController(controller);
				});
			};
		}, true, Loading.LoadingViewType.Mini);
	}

	public void PlayStage(ShootingGameStage shootingGameStage, Action completion = null)
	{
		// Snapshot of the next stage id taken before play; the final step compares against it to
		// decide whether the list must be rebuilt.
		int nextStageId = shootingGameUser.NextStageId;
		// Set from the stage result inside one chain step and read by a later step through the
		// shared closure.
		bool isRequiredPlayAfterStory = false;

		BeginTouchDefense();
		ActionChainManager chain = ActionChainManager.Create(gameObject);
		chain.Add((_completion) => {
			transitionAnimator.PlayToCover(_completion);
		});
		chain.Add(() => {
			if(titleView != null) {
				titleView.Close();
			}
		});

		// The before story plays only when the user data lists this stage as needing it and the
		// stage has one.
		if (shootingGameUser.ForcePlayBeforeStoryStageIds.Contains(shootingGameStage.Id) && shootingGameStage.HasBeforeStory) {
			chain.Add((_completion) => {
				PlayStoryBlock(shootingGameStage.BeforeStoryId, _completion);
			});
		}

		chain.Add((_completion) => {
			ControllerParameter param = new ControllerParameter();
			param.Add(ShootingGameStageController.ParameterKey.StageId, shootingGameStage.Id);
			
			PlayStageBlock(param, shootingGameStage, (_controller) => {
				isRequiredPlayAfterStory = _controller.IsRequiredPlayAfterStory;
				_completion();
			});
		});

		chain.Add((_completion) => {
			// The after story likewise needs both the stage result's flag and an after story on
			// the stage.
			if(isRequiredPlayAfterStory && shootingGameStage.HasAfterStory) {
				PlayStoryBlock(shootingGameStage.AfterStoryId, _completion);
			} else {
				_completion();
			}
		});

		chain.Add((_completion) => {
			// Example: NextStageId 5 before play and 6 after clearing triggers a rebuild, which
			// happens while the screen is still covered.
			bool needsRefreshList = (nextStageId != shootingGameUser.NextStageId);

			// スクロールビュー再生成
			if(needsRefreshList) {
				SetUpScrollView();
			}

			transitionAnimator.PlayFromCover(() => {
				_completion();
			});
		});

		chain.Add(() => {
			EndTouchDefense();
			PlayBGM();
			if(completion != null) {
				completion();
			}
		});

		chain.Execute();
	}

	private void BeginTouchDefense()
	{
		// The null guard keeps repeated plays from stacking extra views. The view sits at a
		// background layer depth and gets a TouchEventListener on its layer object.
		if(touchDefenseView == null) {
			touchDefenseView = AddView<PlainView>(PlainView.Prefab, LayerDefine.LayerDepth.BackGroundLayerL3);
			TouchEventListener.Get(touchDefenseView.Layer.gameObject);
		}
	}
	
	private void EndTouchDefense()
	{
		if(touchDefenseView != null) {
			touchDefenseView.Close();
		}
	}

	public void OnClickBackToMyPage()
	{
		SingletonGameObject<ShootingGameAudioPlayer>.SharedInstance.PlayCancelSE();
		AppApplication.SwitchController<MyPageController>();
	}
}
