/*
 * Shows the bonus icon row and flower-chance animation, then lights icons one by one as successful
 * cards arrive. ShowIcons runs only when a bonus appeared and only once. It plays one icon
 * animation per threshold slot, each of which freezes at its "pause" event, plus the flower-chance
 * animation whose end calls the caller back. AddSuccess fills slots in order, giving earlier slots
 * the card's icon texture and unpausing that slot. Hide destroys the animation objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameKit
{
    public class LiveExtraGameBonusGauge : MonoBehaviour
	{
		/// <summary>
		/// Base offset of the icon row, the per-icon step to the left, and the scale offset applied
		/// to every icon except the last.
		/// </summary>
		private static readonly Vector3 IconAnimationPositionBase = new Vector3(-72.0f, 0.0f, 0.0f);
		private static readonly Vector3 IconAnimationPositionDiff = new Vector3(-60.0f, 0.0f, 0.0f);
		private static readonly Vector3 IconAnimationScaleDiff = new Vector2(-0.2f, -0.2f);
		private static readonly Vector2 FlowerChanceAnimationPositionDiff = new Vector2(-165.0f, -40.0f);
		private static readonly Vector2 FlowerChanceBlinkAnimationScaleDiff = new Vector2(-0.2f, -0.2f);

		private static class PartsRootNames
		{
			public static readonly string IconAnimation = "mov_icon";
			public static readonly string PartsIconAnimaiton = "parts_icon";
		}

		private static class AnimationNames
		{
			public static readonly string FlowerIconAnimaiton = "icon_flower";
			public static readonly string FlowerChanceAnimation = "flowerchance";
			public static readonly string FlowerChanceBlinkAnimation = "flowerchance_blink";
		}

		[SerializeField]
		private SsMotionView uiMotionView;

		private List<UserCard> userCards;
		private Dictionary<string, Asset> assetDictionary;

		/// <summary>
		/// Gates both ShowIcons and AddSuccess; without a bonus, neither shows anything.
		/// </summary>
		private bool bonusAppeared;
		private int bonusThreshold;
		private List<int> appearedCharacterIds;
		
		private SsAnimationAsset liveExtraGameAnimationAsset;

		private List<Script_SpriteStudio_Root> iconAnimationPartsRoots;
		private List<GameObject> iconAnimationObjects;

		/// <summary>
		/// Kept so Hide can destroy the looping blink that replaces the one-shot flower-chance
		/// animation.
		/// </summary>
		private GameObject flowerChanceAnimationObject;

		// ゲーム開始前からボーナスフラグが立っているが、まだアイコントが表示されていない状態
		private bool showIconsStarted;

		public void Initialize (List<UserCard> userCards, Dictionary<string, Asset> assetDictionary, SsAnimationAsset liveExtraGameAnimationAsset, bool bonusAppeared, int bonusThreshold)
		{
			this.userCards = userCards;
			this.assetDictionary = assetDictionary;
			this.liveExtraGameAnimationAsset = liveExtraGameAnimationAsset;

			this.bonusAppeared = bonusAppeared;
			this.bonusThreshold = bonusThreshold;

			appearedCharacterIds = new List<int>();
			iconAnimationPartsRoots = new List<Script_SpriteStudio_Root>();
			iconAnimationObjects = new List<GameObject>();

			showIconsStarted = false;
		}

		public void ShowIcons(System.Action completion)
		{
			// ボーナスがついていない時は、ショーを行わない
			if (!bonusAppeared || showIconsStarted)
			{
				// Completion still runs when nothing is shown, so callers can always chain on it.
				completion();
				return;
			}

			// Slots are created in index order, so iconAnimationPartsRoots[i] is slot i, which
			// AddSuccess relies on.
			for (var i = 0; i < bonusThreshold; i ++)
			{
				PlayIconAppearAnimation(i);
			}

			PlayFlowerChanceAnimation(completion);

			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.RingEcho);

			showIconsStarted = true;
		}

		private void PlayIconAppearAnimation(int index)
		{
			GameObject animationObject = null;
			Vector3 pos;
			Vector2 scale;
			// 最後のアイコンは特殊な挙動を行うためそれ用のアニメーション
			if (index == bonusThreshold - 1)
			{
				var rootPrefab = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.PartsIconAnimaiton);
				animationObject = uiMotionView.PlayOnce(rootPrefab, AnimationNames.FlowerIconAnimaiton, transform.localPosition, false, (_go) =>
				{
				});
				pos = Vector3.zero;
				scale = Vector2.zero;
			}
			// それ以外のアイコン
			else
			{
				var partsRoot = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.IconAnimation);
				
				// For index 0 this gives "icon_nam1", for index 2 "icon_nam3".
				var animationName = "icon_nam" + (index + 1); // animation1から始まる

				animationObject = uiMotionView.PlayOnce(partsRoot, animationName, transform.localPosition, false, (_go) =>
				{
				});
				// 右側から順にアニメーションを配置するため、表示順に合わせて位置を計算
				pos = IconAnimationPositionBase + IconAnimationPositionDiff * (bonusThreshold - index - 2);
				scale = IconAnimationScaleDiff;
			}

			var partsRootAfterOnce = animationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
			iconAnimationPartsRoots.Add(partsRootAfterOnce);

			var map = new Dictionary<string, System.Action>();
			// Each icon holds at its "pause" event until AddSuccess unpauses it; this handler only
			// pauses and never resumes.
			map.Add("pause", () =>
			{
				partsRootAfterOnce.AnimationPause(true);

			});

			SsMotionUtil.SetCallBack(animationObject, map);

			// アニメーションオブジェクトを移動
			animationObject.AddComponent<TransformBinder>().Bind(gameObject, pos, scale);
			
			iconAnimationObjects.Add(animationObject);
		}
		
		private void PlayFlowerChanceAnimation(System.Action completion)
		{
			var partsRoot = liveExtraGameAnimationAsset.GetRootPrefab(PartsRootNames.PartsIconAnimaiton);

			// When the one-shot flower chance ends, a looping blink is started at the same offset
			// and scale, and only then is completion called.
			var animationObject = uiMotionView.PlayOnce(partsRoot, AnimationNames.FlowerChanceAnimation, transform.localPosition, true, (_go) =>
			{
				flowerChanceAnimationObject = uiMotionView.PlayLoop(partsRoot, AnimationNames.FlowerChanceBlinkAnimation, transform.localPosition);
				flowerChanceAnimationObject.AddComponent<TransformBinder>().Bind(gameObject, FlowerChanceAnimationPositionDiff, FlowerChanceBlinkAnimationScaleDiff);

				completion();
			});
			animationObject.AddComponent<TransformBinder>().Bind(gameObject, FlowerChanceAnimationPositionDiff, FlowerChanceBlinkAnimationScaleDiff);
		}

		public void AddSuccess ( int cardId )
		{
			if (!bonusAppeared)
			{
				return;
			}

			// Once bonusThreshold successes are recorded, further calls are ignored; the same card
			// id is not checked for duplicates and fills a new slot each time.
			if (appearedCharacterIds.Count >= bonusThreshold)
			{
				return;
			}

			// 出すのは順番に並べてから
			var appearIndex = appearedCharacterIds.Count;


			var userCard = userCards.Find((_userCard)=>{
				return _userCard.CardId == cardId;
			});

			// Only slots before the last get the card's character icon texture, e.g. slot 0 uses
			// node "icon_cha_fc1"; the last flower slot keeps its own artwork. The card must be in
			// userCards for those slots.
			if (appearIndex < bonusThreshold - 1)
			{
				// このユーザーカードに対応した色の画像を持ってくる。SsAssetから取得できないため
				SsMotionUtil.SetMaterialTexture(iconAnimationPartsRoots[appearIndex], "icon_cha_fc" + (appearIndex + 1), assetDictionary, userCard.CardCharacterIconTextureAssetCode);
			}

			// 表示
			appearedCharacterIds.Add(cardId);

			iconAnimationPartsRoots[appearIndex].AnimationPause(false);
		}

		// 必要がなくなったらデストロイする
		public void Hide()
		{
			foreach(var animationObject in iconAnimationObjects)
			{
				if (animationObject != null)
				{
					Destroy(animationObject);
				}
			}

			// appearedCharacterIds is not cleared here, so AddSuccess still counts earlier
			// successes after Hide.
			iconAnimationObjects.Clear();
			iconAnimationPartsRoots.Clear();

			if (flowerChanceAnimationObject != null)
			{
				Destroy(flowerChanceAnimationObject);
			}
		}
	}
}
