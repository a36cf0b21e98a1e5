/*
 * Plays the gacha door sequence in three stages: a prepare animation, a looping idle and tap
 * prompt that waits for the player, and an open animation. Each stage picks a normal or rare
 * variant by animationType, and Initialize must run before Play. Play builds two motion views and
 * chains the stages through callbacks. The wait stage stores its continuation in the completion
 * field and enables input, and the first tap runs it once. Play's own callback is tied to the open
 * animation's DoorAlmostOpened key.
 */
using GameKit;
using UnityEngine;
using System.Collections.Generic;

public class GachaDoor : MonoBehaviour {
	[SerializeField]
	private TouchEventListener touchEventListener;
	
	private GachaAnimationType animationType;
	private SsAnimationAsset doorAnimationAsset;
	private bool canTouchScreen = false;
	/// <summary>
	/// Holds the continuation into the open animation, set by PlayIdolAnimation. It is not the
	/// callback given to Play; OnTouchScreen invokes it.
	/// </summary>
	private System.Action completion;
	/// <summary>
	/// Loop objects returned by PlayLoop; OnTouchScreen destroys them after the open animation
	/// starts.
	/// </summary>
	private GameObject idleAnimation;
	private GameObject tapAnimation;
	private SsMotionView ssMotionView;
	private SsMotionView tapMotionView;
	
	public void Initialize(GachaAnimationType animationType, SsAnimationAsset doorAnimationAsset) {
		this.animationType = animationType;
		this.doorAnimationAsset = doorAnimationAsset;
	}
	
	public void Play(System.Action completion) {
		ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.ModalLayerL2);
		tapMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, LayerDefine.LayerDepth.ModalLayerL3);
		PlayPrepareAnimation(ssMotionView, delegate() {
			PlayIdolAnimation(ssMotionView, tapMotionView, delegate() {
				PlayOpenAnimation(ssMotionView, delegate() {
					// Invoke delays the close by 0.1 seconds while completion runs at once, so the
					// views briefly outlive the callback.
					Invoke("CloseMotionViews", 0.1f);
					completion();
				});
			});
		});
		var touchEventListener = TouchEventListener.Get(this.touchEventListener.gameObject);
		touchEventListener.onClick = delegate(GameObject _go, Vector2 _position) {
			OnTouchScreen();
		};
		var perInterValTouchEventListener = ComponentUtil.GetComponent<TouchEventListenerPerInterval>(this.touchEventListener.gameObject);
		perInterValTouchEventListener.Initialize(GachaResult.TapStartInterval, GachaResult.TapInterval, OnTouchScreen);
		// Input stays off during the prepare animation; PlayIdolAnimation turns it on.
		canTouchScreen = false;
	}
	
	private void CloseMotionViews() {
		ssMotionView.Close();
		tapMotionView.Close();
	}
	
	private void PlayPrepareAnimation(SsMotionView ssMotionView, System.Action completion) {
		Script_SpriteStudio_Root animation = null;
		if (animationType == GachaAnimationType.Free) {
			animation = doorAnimationAsset.GetRootPrefab(PartsRootNames.NormalPrepare);
		}
		else {
			animation = doorAnimationAsset.GetRootPrefab(PartsRootNames.RarePrepare);
		}
		ssMotionView.PlayOnce(animation, Vector3.zero, true, delegate(GameObject _instanceObject) {
			completion();
		});
	}
	
	private void PlayIdolAnimation(SsMotionView ssMotionView, SsMotionView tapMotionView, System.Action completion) {
		Script_SpriteStudio_Root idleAnimation = null;
		if (animationType == GachaAnimationType.Free) {
			idleAnimation = doorAnimationAsset.GetRootPrefab(PartsRootNames.NormalIdle);
		}
		else {
			idleAnimation = doorAnimationAsset.GetRootPrefab(PartsRootNames.RareIdle);
		}
		var tapAnimation = doorAnimationAsset.GetRootPrefab(PartsRootNames.Tap);
		this.idleAnimation = ssMotionView.PlayLoop(idleAnimation, Vector3.zero);
		this.tapAnimation = tapMotionView.PlayLoop(tapAnimation, Vector3.zero);
		// Saved rather than called, so the flow pauses here until OnTouchScreen runs it.
		this.completion = completion;
		canTouchScreen = true;
	}
	
	private void PlayOpenAnimation(SsMotionView ssMotionView, System.Action completion) {
		Script_SpriteStudio_Root animation = null;
		if (animationType == GachaAnimationType.Free) {
			animation = doorAnimationAsset.GetRootPrefab(PartsRootNames.NormalOpen);
		}
		else {
			animation = doorAnimationAsset.GetRootPrefab(PartsRootNames.RareOpen);
		}
		// The PlayOnce end callback is empty. Completion is bound to the DoorAlmostOpened key
		// instead of to the end of the animation.
		var animationObject = ssMotionView.PlayOnce(animation, Vector3.zero, true, delegate(GameObject _instanceObject) {});
		var nameCallbackMap = new Dictionary<string, System.Action>();
		nameCallbackMap.Add(AnimationKey.DoorAlmostOpened, delegate() { completion(); });
		SsMotionUtil.SetCallBack(animationObject, nameCallbackMap);
	}
	
	private void OnTouchScreen() {
		if (canTouchScreen) {
			// Clearing the flag and both listeners makes this run once, even if the click and the
			// per-interval listener both fire.
			canTouchScreen = false;
			var touchEventListener = TouchEventListener.Get(this.touchEventListener.gameObject);
			touchEventListener.onClick = null;
			var perInterValTouchEventListener = ComponentUtil.GetComponent<TouchEventListenerPerInterval>(this.touchEventListener.gameObject);
			perInterValTouchEventListener.Disable();
			var actionChain = ActionChainManager.Create(gameObject);
			actionChain.Add(delegate() { completion(); });
			// The open animation starts first, and the idle and tap loops are destroyed 0.1
			// seconds later.
			actionChain.Wait(0.1f);
			actionChain.Add(delegate() {
					Object.Destroy(idleAnimation.gameObject);
					Object.Destroy(tapAnimation.gameObject);
				})
				.Execute();
		}
	}
	
	/// <summary>
	/// Root prefab names looked up in doorAnimationAsset. Free selects the Normal set, every other
	/// type selects the Rare set, and Tap is shared.
	/// </summary>
	private struct PartsRootNames {
		public static readonly string NormalIdle = "ani_gacha_door_def_idol";
		public static readonly string NormalOpen = "ani_gacha_door_def_open";
		public static readonly string NormalPrepare = "ani_gacha_door_def_pre";
		public static readonly string RareIdle = "ani_gacha_door_rare_idol";
		public static readonly string RareOpen = "ani_gacha_door_rare_open";
		public static readonly string RarePrepare = "ani_gacha_door_rare_pre";
		public static readonly string Tap = "ani_gacha_tap";
	}
	
	private struct AnimationKey {
		public static readonly string DoorAlmostOpened = "door_almost_opened";
	}
}
