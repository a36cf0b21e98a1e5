/*
 * Shows the pulled cards one at a time through cardResult and advances on each tap. Play wires
 * click and per-interval taps to OnTouchScreen and starts at index 0. CutinCharacter disables
 * input and plays the current card. It then stores a step that runs the card's deferred action,
 * advances the index and recurses, and it re-enables input. When the index reaches the list size,
 * completion runs; for an empty list this happens immediately.
 */
using UnityEngine;
using System.Collections.Generic;

public class GachaResult : MonoBehaviour {
	[SerializeField]
	private GachaCardResult cardResult;
	[SerializeField]
	private TouchEventListener touchEventListener;
	
	/// <summary>
	/// Shared with GachaDoor, which passes the same values to its per-interval listener.
	/// </summary>
	public static readonly float TapStartInterval = 0.35f;
	public static readonly float TapInterval = 0.1f;
	
	private GachaAnimationType animationType;
	private List<UserCard> userCards;
	private Dictionary<string, Asset> assetMap;
	private SsAnimationAsset commonAnimationAsset;
	private SsAnimationAsset rareAnimationAsset;
	private int currentIndex;
	private bool canTouchScreen;
	private System.Action completion;
	private System.Action onTouchScreen;
	
	public void Initialize(GachaAnimationType animationType, List<UserCard> userCards, Dictionary<string, Asset> assetMap,
		SsAnimationAsset commonAnimationAsset, SsAnimationAsset rareAnimationAsset) {
		this.animationType = animationType;
		this.userCards = userCards;
		this.assetMap = assetMap;
		this.commonAnimationAsset = commonAnimationAsset;
		this.rareAnimationAsset = rareAnimationAsset;
		
		cardResult.Initialize(assetMap, commonAnimationAsset);
	}
	
	public void Play(System.Action completion) {
		var touchEventListener = TouchEventListener.Get(this.touchEventListener.gameObject);
		touchEventListener.onClick = delegate(GameObject _go, Vector2 _position) {
			OnTouchScreen();
		};
		var perInterValTouchEventListener = ComponentUtil.GetComponent<TouchEventListenerPerInterval>(this.touchEventListener.gameObject);
		perInterValTouchEventListener.Initialize(TapStartInterval, TapInterval, OnTouchScreen);

		this.completion = completion;
		canTouchScreen = false;
		currentIndex = 0;
		CutinCharacter();
	}

	private void CutinCharacter() {
		DisableTouch();
		if (currentIndex < userCards.Count) {
			// With 10 cards, isLast is true only at index 9. The tap after that raises
			// currentIndex to 10 and ends the sequence.
			var isLast = currentIndex == userCards.Count - 1;
			cardResult.Play(userCards[currentIndex], isLast, delegate(System.Action lazyAction) {
				onTouchScreen = delegate() {
					lazyAction();
					currentIndex++;
					CutinCharacter();
				};
				EnableTouch();
			});
		}
		else {
			completion();
		}
	}

	private void OnTouchScreen() {
		if (canTouchScreen && onTouchScreen != null) {
			onTouchScreen();
		}
	}
	
	private void EnableTouch() {
		canTouchScreen = true;
	}
	
	private void DisableTouch() {
		canTouchScreen = false;
	}
}
