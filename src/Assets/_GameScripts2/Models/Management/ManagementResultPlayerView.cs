/*
 * Plays the result sequence of a finished management: a finish animation, then a message window
 * that steps through the response's result actions one message at a time. Play's second step
 * stores the response and sets up the fast-forward listener. OnClickButton then advances through
 * DoAction, which may start a story or the item drop before ShowMessage adds a label.
 * willShownMessageCount and shownMessageCount bracket the 0.1 second gap while a message is on its
 * way, and FinishActions closes the window and calls the completion once every action has been
 * shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ManagementResultPlayerView : PlainView {
	private static readonly float messageWindowAnimationDuration = 0.1667f;
	private static readonly float messageWindowAutoSkipInterval = 0.1f;
	private static readonly float messageWindowAutoSkipStartInterval = 0.15f;
	private static readonly float characterEffectY = 40f;
	/// <summary>
	/// The number of labels kept on screen at once; MoveLabels destroys the oldest label when a new
	/// one would go past this.
	/// </summary>
	private static readonly int maxMessageLabelsCount = 3;
	private static readonly Vector3 topMessageLabelPosition;
	private static readonly Vector3 messageLabelPostionDiff;

	private class PartsRootName {
		public static readonly string Finish = "animation_management_finish";
	}

	[SerializeField]
	GameObject window;
	[SerializeField]
	GameObject tapEventListener;
	[SerializeField]
	UILabel messageLabelPrefab;
	[SerializeField]
	QuestMiniCharacterEffector miniCharacterEffector;
	[SerializeField]
	ManagementDropItemAnimation dropItemAnimation;

	ManagementResultResponse response;
	Transform miniCharacterTransform;
	System.Action completion;

	TouchEventListenerPerInterval fastForward;
	List<UILabel> messageLabels;
	int willShownMessageCount;
	int shownMessageCount;

	/// <summary>
	/// Label slot i sits at topMessageLabelPosition minus i times messageLabelPostionDiff, so slots
	/// 0, 1 and 2 have y values of 59, 23 and -13.
	/// </summary>
	static ManagementResultPlayerView()
	{
		topMessageLabelPosition = new Vector3 (-285f, 59f, 0f);
		messageLabelPostionDiff = new Vector3 (0f, 36f, 0f);
	}

	public static GameObject Prefab {
		get {
			return Resources.Load<GameObject>("Prefabs/Management/ManagementResultPlayerView");
		}
	}

	public void Play(ManagementResultResponse response, Transform miniCharacterTransform, System.Action completion)
	{
		GameKit.ActionChainManager manager = GameKit.ActionChainManager.Create (gameObject);
		// Each step receives a callback that it must call for the chain to continue; here that
		// happens when the finish motion ends.
		manager.Add ((System.Action _completion) => {
			SsMotionView finishMotion = this.ParentController ().AddView<SsMotionView> (SsMotionView.Prefab, LayerDefine.LayerDepth.UILayerL4);
			SsAnimationAsset animationAsset = new SsAnimationAsset ();
			animationAsset.Initialize (response.AssetDictionary.Asset (response.FinishSsAssetCode));
			Script_SpriteStudio_Root prefab = animationAsset.GetRootPrefab (ManagementResultPlayerView.PartsRootName.Finish);
			CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.Twinkle);
			finishMotion.PlayOnce (prefab, Vector3.zero, true, (GameObject _go) => {
				_completion ();
			});
		});
		manager.Add (() => {
			// With no result actions the window never opens, and completion is called straight
			// away.
			if(response.ManagementResultActions.Count == 0) {
				if (completion != null) {
					completion ();
				}
				return;
			}
			this.willShownMessageCount = 0;
			this.shownMessageCount = 0;
			this.response = response;
			this.miniCharacterTransform = miniCharacterTransform;
			this.completion = completion;
			this.messageLabels = new List<UILabel>();
			this.fastForward = this.tapEventListener.AddMissingComponent<TouchEventListenerPerInterval>();
			// Its taps go to OnClickButton, using the start and repeat intervals declared above.
			this.fastForward.Initialize(messageWindowAutoSkipStartInterval, messageWindowAutoSkipInterval, OnClickButton);
			GameKit.UIUtil.TrySetActive(this.window, true);
			// DoAction runs before the collider is enabled, so the first message starts without a
			// tap.
			DoAction();
			this.tapEventListener.GetComponent<Collider>().enabled = true;
			// Opens the window by tweening from 0 to 1 over messageWindowAnimationDuration.
			TweenSY.Add (this.window.gameObject, messageWindowAnimationDuration, 1).From (0f);
		});
		manager.Execute ();
	}

	public void OnClickButton()
	{
		// Once every action has been shown, the next tap closes the window. Otherwise a tap
		// advances only when no message is still in its 0.1 second delay, which keeps repeated
		// taps from skipping or doubling actions.
		if (this.shownMessageCount >= this.response.ManagementResultActions.Count) {
			FinishActions ();
		} else if (this.willShownMessageCount == this.shownMessageCount) {
			DoAction ();
		}
	}

	void DisableButtons()
	{
		this.fastForward.Disable ();
		UIButton[] buttons = this.transform.GetComponentsInChildren<UIButton> ();
		foreach (UIButton button in buttons) {
			button.isEnabled = false;
		}
	}

	void EnableButtons()
	{
		this.fastForward.Enable ();
		UIButton[] buttons = this.transform.GetComponentsInChildren<UIButton> ();
		foreach (UIButton button in buttons) {
			button.isEnabled = true;
		}
	}

	void FinishActions()
	{
		this.fastForward.Disable ();
		UIButton[] buttons = this.transform.GetComponentsInChildren<UIButton> ();
		foreach (UIButton button in buttons) {
			button.isEnabled = false;
		}
		foreach (UILabel label in this.messageLabels) {
			GameObject.Destroy(label.gameObject);
		}
		this.tapEventListener.GetComponent<Collider> ().enabled = false;
		TweenSY.Add (this.window.gameObject, messageWindowAnimationDuration, 0).From (1f).Then (() => {
			this.window.SetActive(false);
			if (this.completion != null) {
				this.completion();
			}
		});
	}

	void DoAction()
	{
		// shownMessageCount is the index of the next action, because it grows by one for each
		// finished message.
		ManagementResultAction resultAction = this.response.ManagementResultActions[this.shownMessageCount];
		switch (resultAction.Type) {
		case ManagementResultAction.ResultActionType.Story:
			// A Story action whose response has no story only shows its message.
			if (this.response.Story != null) {
				DisableButtons ();
				this.PlayStory (() => {
					// After the story, the buttons are restored and OnClickButton is called
					// directly, so the sequence moves on without a tap.
					EnableButtons();
					OnClickButton();
				});
			}
			break;
		case ManagementResultAction.ResultActionType.DropItem:
			this.dropItemAnimation.StartAnimation(this.miniCharacterTransform.localPosition, response.JewelsCountMap, response.ReceivedPresents);
			break;
		}
		// The message is shown for every action type, including while a story is starting.
		this.ShowMessage (resultAction.Message);
	}

	void ShowMessage(string message)
	{
		GameKit.ActionChainManager manager = GameKit.ActionChainManager.Create (this.gameObject);
		manager.Add (() => {
			// Incrementing willShownMessageCount here makes OnClickButton ignore taps until the
			// label below has been added.
			this.MoveLabels();
			this.willShownMessageCount++;
		});
		manager.Wait (0.1f);
		manager.Add (() => {
			UILabel label = GameKit.GameObjectUtil.CreateGameObject(this.messageLabelPrefab.gameObject, this.window.gameObject).GetComponent<UILabel>();
			// The new label goes into the slot after the remaining ones; MoveLabels has already
			// made room for it.
			label.transform.localPosition = topMessageLabelPosition - messageLabelPostionDiff * this.messageLabels.Count;
			label.text = message;
			this.messageLabels.Add(label);
			this.shownMessageCount++;
		});
		manager.Execute ();
	}

	void MoveLabels()
	{
		// For example, with labels A, B and C on screen, adding D destroys A and tweens B and C to
		// slots 0 and 1; D then appears in slot 2.
		if (this.messageLabels.Count >= maxMessageLabelsCount) {
			GameObject.Destroy(this.messageLabels[0].gameObject);
			this.messageLabels.RemoveAt(0);
		}
		int i = 0;
		foreach (UILabel label in this.messageLabels) {
			TweenXYZ.Add(label.gameObject, 0.1f, topMessageLabelPosition - messageLabelPostionDiff * i);
			i++;
		}
	}

	void PlayStory(System.Action completion)
	{
		GameKit.ActionChainManager manager = GameKit.ActionChainManager.Create (base.gameObject);
		WhiteTransitionAnimator transitionAnimator = base.gameObject.AddComponent<WhiteTransitionAnimator> ();
		transitionAnimator.Initialize (LayerDefine.LayerDepth.ModalLayerL9);
		manager.Add ((System.Action obj) => {
			CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.RoadFill);
			SsAnimationAsset animationAsset = new SsAnimationAsset ();
			animationAsset.Initialize (SsAnimationAsset.AnimationPathes.ProduceUI);
			Vector3 characterPosition = this.miniCharacterTransform.localPosition;
			// The attention effect plays characterEffectY above the mini character.
			characterPosition.y += characterEffectY;
			this.miniCharacterEffector.PlayAttensionEffect (animationAsset, characterPosition, obj);
		});
		manager.Add ((System.Action obj) => {
			transitionAnimator.PlayToCover (obj);
		});
		manager.Add ((System.Action obj) => {
			GameKit.ControllerParameter parameter = new GameKit.ControllerParameter ();
			parameter.Add(StoryController.ParameterKey.Story, response.Story);
			Asset motionMap = GameKit.Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.Live2DMainmotions);
			// Adds the preloaded Live2D motion asset to the response's own dictionary, which is
			// then passed to the story controller.
			this.response.AssetDictionary[motionMap.Code] = motionMap;
			parameter.Add(StoryController.ParameterKey.Assets, this.response.AssetDictionary);
			parameter.Add(StoryController.ParameterKey.IsDataSet, true);
			AppApplication.AddController<StoryLoginStyleController> (parameter, (GameKit.IController _controller) => {
				StoryLoginStyleController storyController = _controller as StoryLoginStyleController;
				storyController.OnReadyToPlayStory = () => {
					storyController.PlayStory ();
					transitionAnimator.PlayFromCover(null);
				};
				// When the story ends, touch is blocked and the screen is covered again. Only then
				// is the controller removed and the chain resumed, so the removal happens behind
				// the cover.
				storyController.completion = () => {
					storyController.SetTouchable(false);
					transitionAnimator.PlayToCover(() => {
						AppApplication.RemoveController(storyController);
						obj();
					});
				};
			}, true, Loading.LoadingViewType.Mini);
		});
		// Uncovers the view, then runs the caller's completion as the last step.
		manager.Add ((System.Action obj) => {
			transitionAnimator.PlayFromCover (obj);
		});
		manager.Add (completion);
		manager.Execute ();
	}
}
