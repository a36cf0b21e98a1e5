/*
 * Plays the extra-game appearance animation on three stacked motion views and calls the caller's
 * completion when the back animation ends. Initialize creates the views, starts a sound effect,
 * and asks the preload service for the animation asset. Once the asset arrives, the load callback
 * plays the back layer, the line base with looping top and bottom lines attached to it, and a
 * light layer. A "pause" event in the back animation freezes the back and line animations and runs
 * OnPause. OnPause may first show a first-play tutorial popup, then waits for a tap before
 * resuming.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameKit
{
	public class LiveExtraGameAppearView : PlainView
	{
		public void Initialize(Dictionary<string, Asset> assetDictionary, System.Action completion)
		{
			this.assetDictionary = assetDictionary;

			// Depths +1, +2 and +3 stack the back, line and light layers above this view in that
			// order, so the light draws on top.
			ssMotionView1 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
			ssMotionView2 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 2);
			ssMotionView3 = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 3);

			var paths = new List<string>() 
			{
				PreloadAssetCodes.AnimationLiveExtraGameAppear,
			};
			var service = Service<PreloadAssetService>.SharedInstance;
			// Everything inside this callback depends on the loaded asset; the sound effect at the
			// end of Initialize is started outside it and does not wait for the load.
			service.Load(paths, (_assets) =>
			{
				var ssAnimationAsset = new SsAnimationAsset();
				ssAnimationAsset.Initialize(_assets[PreloadAssetCodes.AnimationLiveExtraGameAppear]);

				{
					// The caller's completion is tied only to the end of this back animation; the
					// line and light animations have empty end callbacks.
					var animation = ssMotionView1.PlayOnce(ssAnimationAsset.GetRootPrefab(PartsRootNames.Back), Vector3.zero, false, (_go) => 
					{
						completion();
					});
					var backPartsRoot = animation.GetComponentInChildren<Script_SpriteStudio_Root>();

					// The line base uses its own view so its looping children can be reparented
					// onto its named nodes below.
					var lineBaseGameObject = ssMotionView2.PlayOnce(ssAnimationAsset.GetRootPrefab(PartsRootNames.LineBase), Vector3.zero, false, (_go) => 
					{
					});
					var linePartsRoot = lineBaseGameObject.GetComponentInChildren<Script_SpriteStudio_Root>();

					// 生成したGameObjectに親子付けする
					var lineBaseNames = SsMotionUtil.GetNameObjectMap(lineBaseGameObject);

					var lineTopGameObject = ssMotionView2.PlayLoop(ssAnimationAsset.GetRootPrefab(PartsRootNames.LineTop), Vector3.zero);
					var lineBottomGameObject = ssMotionView2.PlayLoop(ssAnimationAsset.GetRootPrefab(PartsRootNames.LineBottom), Vector3.zero);

					// Parenting the looping top and bottom lines under the "line_top" and
					// "line_bottom" nodes makes them move with the line base animation.
					GameObjectUtil.BelongToParentGameObject(lineTopGameObject, lineBaseNames["line_top"]);
					GameObjectUtil.BelongToParentGameObject(lineBottomGameObject, lineBaseNames["line_bottom"]);

					var map = new Dictionary<string, System.Action>();
					// At the back animation's "pause" event, the back and line animations stop
					// together and resume together only when OnPause's completion runs; the light
					// animation on the third view keeps playing.
					map.Add(PauseAnimationKey, () =>
					{
						backPartsRoot.AnimationPause(true);
						linePartsRoot.AnimationPause(true);
						OnPause(() =>
						{
							backPartsRoot.AnimationPause(false);
							linePartsRoot.AnimationPause(false);
						});
					});
					SsMotionUtil.SetCallBack(animation, map);
				}

				{
					ssMotionView3.PlayOnce(ssAnimationAsset.GetRootPrefab(PartsRootNames.Light), Vector3.zero, true, (_go) =>
					{
					});
				}
			});
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
		}

		private SsMotionView ssMotionView1;

		private SsMotionView ssMotionView2;

		private SsMotionView ssMotionView3;
		
		/// <summary>
		/// Must match the event name placed in the back animation for the pause handler to fire.
		/// </summary>
		private static readonly string PauseAnimationKey = "pause";

		private static class PartsRootNames
		{
			public static readonly string LineBase = "raidEncoreLine";
			public static readonly string LineBottom = "raidEncoreLineBottom";
			public static readonly string LineTop = "raidEncoreLineTop";
			public static readonly string Back = "raidEncore_back";
			public static readonly string Light = "raidEncore_lite";
		}

		private Dictionary<string, Asset> assetDictionary;
		/// <summary>
		/// Builds an action chain on this GameObject with an optional tutorial step and then a
		/// tap-to-resume step. The tutorial step is gated by the first-play preference, which is
		/// read as true when unset. That step ends through _completion, so the tap view is added
		/// only after the popup closes.
		/// </summary>
		private void OnPause(System.Action completion)
		{
			var chainManager = ActionChainManager.Create(gameObject);
			var isTutorialNeeded = PrefUtil.GetBool(LiveExtraGameController.FirstPlayPrefKey, true);
			if (isTutorialNeeded)
			{
				chainManager.Add((_completion) => {
					TutorialConductor.ViewPopup(this.ParentController(), TutorialPopupTaskHolder.TaskType.LiveExtraGame1_1, assetDictionary, _completion);
				});
			}

			chainManager.Add(() =>
			{
				// Depth +4 puts this plain view above all three motion layers, so the tap lands
				// here; it closes itself before resuming so the resume runs once per view.
				var view = this.ParentController().AddView<PlainView>(PlainView.Prefab, Layer.LayerDepth + 4);
				var touchListener = ComponentUtil.GetComponent<TouchEventListener>(view.Layer.gameObject);
				touchListener.onClick = (_go, _pos) =>
				{
					view.Close();
					completion();
				};
			});
			chainManager.Execute();
		}
	}
}
