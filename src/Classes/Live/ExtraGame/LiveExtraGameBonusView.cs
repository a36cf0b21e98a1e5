/*
 * Plays the bonus "flower chance" sequence on a motion view one layer below this view, driven by
 * named events in the animation. "startnum" starts a looping slot bound to the "num" node. "num"
 * pauses briefly, swaps the slot for the threshold label and resumes. "pause" waits for a tap and
 * an optional tutorial before resuming, and "flower" plays a sound. When the animation ends, the
 * gauge's ShowIcons runs and its completion closes the motion view and calls the caller's
 * completion.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameKit
{
	public class LiveExtraGameBonusView : TweenView
	{
		public static GameObject Prefab
		{
			get { return Resources.Load<GameObject>("Prefabs/LiveExtraGame/LiveExtraGameBonusView"); }
		}

		// メンバ変数
		[SerializeField]
		private UILabel thresholdLabel;

		[SerializeField]
		private UIEventListener eventListener;

		// 初期化
		public void Initialize(LiveExtraGameBonusGauge bonusGauge, int threshold, SsAnimationAsset liveExtraGameAnimationAsset, Dictionary<string, Asset> assetDictionary, System.Action completion)
		{			
			this.assetDictionary = assetDictionary;

			UIUtil.TrySetActive(thresholdLabel, false);
			
			// Depth -1 places the animation under this view's own widgets, so the threshold label
			// draws over it.
			ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth - 1);

			var partsRoot = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.FlowerChance);

			var animationObject = ssMotionView.PlayOnce(partsRoot, Vector3.zero, true, (_go) =>
			{
				bonusGauge.ShowIcons(()=>{
					// めっちゃ気持ち悪いけどこれ必要、なぜ？
					if (ssMotionView != null)
					{
						ssMotionView.Close();
						ssMotionView = null;
						completion();
					}
				});
			});
			
			var partsRootAfterOnce = animationObject.GetComponentInChildren<Script_SpriteStudio_Root>();

			// アサインされたアニメーションオブジェクトを用意
			var nameObjectMap = SsMotionUtil.GetNameObjectMap(animationObject);
			GameObject numAnimationObject = null;

			var map = new Dictionary<string, System.Action>();
			map.Add("startnum", () =>
			{
				// 数字のアニメーションはゲージの下に重ね合わせて表示
				if (ssMotionView != null)
				{
					var numPartsRoot = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.Slot);
					numAnimationObject = ssMotionView.PlayLoop(numPartsRoot, Vector3.zero);
					numAnimationObject.AddComponent<TransformBinder>().Bind(nameObjectMap["num"]);
				}
			});
			map.Add("num", () =>
			{
				if (ssMotionView != null)
				{
					partsRootAfterOnce.AnimationPause(true);
					// The chain is kept in a field so close() can disable it while it is still
					// waiting.
					numberActionChain = ActionChainManager.Create(gameObject);

					// ダサいけどスロットを少し見せる
					numberActionChain.Wait(0.5f);

					// 本来はスロットが出るため、ボーナスまでの数字を表示し直す
					numberActionChain.Add(()=>{
						if (numAnimationObject != null)
						{
							Destroy(numAnimationObject);
						}

						// The label shows the bonus threshold passed in, bound to the "num" node
						// where the slot animation was.
						thresholdLabel.text = threshold.ToString();
						UIUtil.TrySetActive(thresholdLabel, true);

						thresholdLabel.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap["num"]);

						// 当たった演出再開でSE
						partsRootAfterOnce.AnimationPause(false);
						CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Spin);
					});
					numberActionChain.Execute();
				}
			});
			map.Add("pause", () =>
			{

				if (ssMotionView != null)
				{
					partsRootAfterOnce.AnimationPause(true);

					// スロットストップ中はタップを受け付ける
					eventListener.onClick = (_go) =>
					{
						// 不要
						eventListener.onClick = null;

						// 表示を止めて説明を表示
						PlayTutorial(TutorialPopupTaskHolder.TaskType.LiveExtraGame1_6, () => {
							partsRootAfterOnce.AnimationPause(false);

							UIUtil.TrySetActive(thresholdLabel, false);
						});
					};
				}
			});
			map.Add("flower", () => 
			{
				// 中央の花が現れたタイミグでかっちょよいSE
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Appeal);
			});
			SsMotionUtil.SetCallBack(animationObject, map);
			
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Skill);
		}

		private void PlayTutorial (TutorialPopupTaskHolder.TaskType type, System.Action completion)
		{
			// Uses the first-bonus preference, read as true when unset; without the tutorial,
			// completion runs immediately.
			var isTutorialNeeded = PrefUtil.GetBool(LiveExtraGameController.FirstBonusPrefKey, true);

			if (isTutorialNeeded)
			{
				TutorialConductor.ViewPopup(this.ParentController(), type, assetDictionary, () => {
					completion();
				});
			}
			else{
				completion();
			}
		}
		
		private Dictionary<string, Asset> assetDictionary;

		private static class PartsRootNames
		{
			public static readonly string FlowerChance = "mov_flowerchance";
			public static readonly string Slot = "mov_slot";
		}

		private static class AnimationNames
		{
			public static readonly string FlowerChance = "chanceanimation";
		}

		private SsMotionView ssMotionView;
		
		private ActionChainManager numberActionChain;

		/// <summary>
		/// Releases the motion view and disables any pending number chain, so its delayed step does
		/// not run after the view closes.
		/// </summary>
		protected override void close()
		{
			if (ssMotionView != null)
			{
				ssMotionView.Close();
				ssMotionView = null;
			}

			if (numberActionChain != null)
			{
				numberActionChain.Disable();
			}
		}
	}
}
