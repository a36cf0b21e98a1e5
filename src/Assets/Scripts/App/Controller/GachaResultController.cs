/*
 * Shows the cards just drawn from a gacha. All inputs arrive through the controller parameter, and
 * completion waits until a background texture has loaded. On appearing, it clears transition
 * history and registers two back-key handlers. It then shows either a single-card panel or a
 * scrollable list of cards, followed by a chain of modal steps: next-rarity announcement, election
 * ticket notice, and over-limit warning. Retry buttons open a confirm dialog for another draw.
 * Tapping a listed card opens card detail, whose back action rebuilds this screen from the stored
 * parameters with IsFromBackKeyAction set, so the over-limit warning is not shown again.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class GachaResultController : AppPrefabController {
	public static string PrefabDirPath {
		get { return "Prefabs/Gacha"; }
	}

	public static string PrefabName {
		get { return "GachaResultController"; }
	}

	protected override string BGMAssetCode {
		get { return PreloadAssetCodes.BGMMain; }
	}

	public class ParameterKey {
		/// <summary>
		/// The key is the type's name, "Gacha", rather than a literal.
		/// </summary>
		public static readonly string Gacha = typeof(Gacha).Name;
		public static readonly string UserCards = "UserCards";
		public static readonly string Assets = "Assets";
		public static readonly string ExecutionCount = "ExecutionCount";
		public static readonly string CharacterId = "CharacterId";
		public static readonly string GachaGroupId = "GachaGroupId";
		public static readonly string IsFromBackKeyAction = "IsFromBackKeyAction";
		public static readonly string NextAnnounceRareTypeId = "NextAnnounceRareTypeId";
		public static readonly string RetryAvailable = "RetryAvailable";
		public static readonly string ElectionTicket = "ElectionTicket";
	}

	[SerializeField]
	private GKUIScrollView scrollView;
	[SerializeField]
	private GachaViewModel gachaViewModel;
	[SerializeField]
	private GachaExecuteButton gachaMultiButtonMin;
	[SerializeField]
	private GachaExecuteButton gachaMultiButtonMax;
	[SerializeField]
	private GachaExecuteButton gachaSingleButtonMin;
	[SerializeField]
	private GachaExecuteButton gachaSingleButtonMax;
	[SerializeField]
	private UIPanel singleCardPanel;
	[SerializeField]
	private UIPanel multiCardPanel;
	[SerializeField]
	private CardViewModel singleCardViewModel;

	/// <summary>
	/// Kept so that card detail's back action can copy it and onAppear can read
	/// IsFromBackKeyAction.
	/// </summary>
	private ControllerParameter controllerParameter;
	private Gacha gacha;
	private List<UserCard> userCards;
	private Dictionary<string, Asset> assetDictionary;

	private int executionCount;
	private int characterId;
	private int gachaGroupId;
	private Background background;
	/// <summary>
	/// Null means no next-rarity announcement is shown.
	/// </summary>
	private int? nextAnnounceRareTypeId;
	private bool retryAvailable;
	private Present electionTicket;

	public override void onWillAppear (GameKit.ControllerParameter controllerParameter, Action<IControllerTransitionStatus> completion) {
		if (controllerParameter != null)
		{
			this.controllerParameter = controllerParameter;
			this.gacha = controllerParameter.GetValue<Gacha>(ParameterKey.Gacha);
			this.userCards = controllerParameter.GetValue<List<UserCard>>(ParameterKey.UserCards);
			this.assetDictionary = controllerParameter.GetValue<Dictionary<string,Asset>>(ParameterKey.Assets);
			this.executionCount = controllerParameter.GetValue<int>(ParameterKey.ExecutionCount);
			this.characterId = controllerParameter.GetValue<int>(ParameterKey.CharacterId);
			this.gachaGroupId = controllerParameter.GetValue<int>(ParameterKey.GachaGroupId);
			this.nextAnnounceRareTypeId = controllerParameter.GetValue<int?>(ParameterKey.NextAnnounceRareTypeId);
			this.retryAvailable = controllerParameter.GetValue<bool>(ParameterKey.RetryAvailable);
			this.electionTicket = controllerParameter.GetValue<Present>(ParameterKey.ElectionTicket);
		}

		// Completion is delayed until the background texture is loaded and applied.
		Service<PreloadAssetService>.SharedInstance.GetAsset(
			PreloadAssetCodes.Background26,
			asset =>
			{
				this.SetBackgroundTexture(asset.GetMainAsset<Texture2D>());
				completion(ControllerTransitionStatus.Completed);
			}
		);
	}

	/// <summary>
	/// The character id is forwarded only for character-selectable gachas; otherwise 0 is sent.
	/// </summary>
	public void OnClickExecutingButton(int executingCount) {
		GachaConfirmView gachaConfirmView = PresentModalView<GachaConfirmView>(GachaConfirmView.Prefab);
		if (gacha.CharacterSelectable) {
			gachaConfirmView.Initialize(gacha, executingCount, characterId, gachaGroupId);
		}
		else {
			gachaConfirmView.Initialize(gacha, executingCount, 0, gachaGroupId);
		}
	}

	public override void onAppear () {
		ClearTransitionHistory ();
		Service<BackKeyService>.SharedInstance.AddControllerType (() => {
			AppApplication.SwitchController<MapController>();
		});
		Service<BackKeyService>.SharedInstance.AddControllerType (() => {
			GameKit.ControllerParameter parameter = new GameKit.ControllerParameter ();
			parameter.Add (GachaListController.ParameterKey.GachaId, gacha.Id);
			// A group id of 0 returns to the gacha list; any other value goes to that group's
			// detail screen. Both controllers use the string "GachaId" as the key, so the detail
			// screen also receives the preselected gacha.
			if (gachaGroupId == 0) {
				AppApplication.SwitchController<GachaListController>(parameter);
			} else {
				parameter.Add (GachaGroupDetailController.ParameterKey.GachaGroupId, gachaGroupId);
				AppApplication.SwitchController<GachaGroupDetailController>(parameter);
			}
		});

		this.gachaViewModel.Gacha = gacha;

		// Exactly one card uses the single panel. Any other count, including zero, uses the list,
		// which is empty when there are no cards.
		if (userCards.Count == 1) {
			SetUpSingleCardView();
		} else {
			SetUpMultiCardView();
		}

		// Steps are added in display order. The announcement and ticket steps call their
		// completion when their modal closes, or at once when nothing is shown.
		ActionChainManager actionChainManager = ActionChainManager.Create(this.gameObject);
		actionChainManager.Add(CheckNextAnnounce);

		if (electionTicket != null) {
			List<Present> presents = new List<Present>();
			presents.Add(electionTicket);
			actionChainManager.Add(
				_completion =>
				{
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Open);
					PresentListNoticeView presentListNoticeView = PresentModalView<PresentListNoticeView>(PresentListNoticeView.Prefab);
					presentListNoticeView.Initialize(
						AppLocalization.Dictionary.ElectionTicketGetTitle,
						presents,
						assetDictionary
					);
					presentListNoticeView.AddOnCloseDelegate(
						_layer => _completion()
					);
				}
			);
		}

		// Skipped when returning from card detail, so the over-limit warning appears only on the
		// first visit.
		if (IsIncludedOverCountCard() && !controllerParameter.GetValue<bool>(ParameterKey.IsFromBackKeyAction))
		{
			actionChainManager.Add(() =>
			{
				this.ShowDialogView(
					AppLocalization.Dictionary.GachaResultCardsCountOverMessage,
					callback1: null,
					callback2: null,
					buttonText1: null,
					isCloseable: true,
					canDefaultCloseable: false,
					showButtons: false);
			});
		}

		actionChainManager.Execute();
	}

	/// <summary>
	/// Both a rarity id and the gacha's animation asset in the dictionary are needed. If either is
	/// missing, the step completes immediately without a view.
	/// </summary>
	private void CheckNextAnnounce(Action completion)
	{
		Asset nextAnnounceAnimationAsset;
		if (this.nextAnnounceRareTypeId.HasValue
		    && this.assetDictionary.TryGetValue(this.gacha.NextAnnounceAnimationAssetCode, out nextAnnounceAnimationAsset))
		{
			GachaNextAnnounceView gachaNextAnnounceView = PresentModalView<GachaNextAnnounceView>(GachaNextAnnounceView.Prefab, LayerDefine.LayerDepth.ModalLayerL3);
			gachaNextAnnounceView.Initialize(this.nextAnnounceRareTypeId.Value, nextAnnounceAnimationAsset);
			gachaNextAnnounceView.AddOnCloseDelegate(_layer => completion());
		} else {
			completion();
		}
	}

	private void SetUpSingleCardView() {
		UserCard userCard = this.userCards [0];

		// A count above 1 triggers the limit-break animation. The asset loads asynchronously, so
		// the animation may start after the panel is already active.
		if (userCard.CardsCount > 1) {
			List<string> assetCodes = new List<string>() { PreloadAssetCodes.AnimationCardLimitBreak };

			Service<PreloadAssetService>.SharedInstance.Load(
				assetCodes,
				(_assetMap) => {
					// LimitBreakアニメーション読み込んで再生
					Asset asset = _assetMap[PreloadAssetCodes.AnimationCardLimitBreak];
					SsAnimationAsset ssAsset = new SsAnimationAsset();
					ssAsset.Initialize(asset);
					Script_SpriteStudio_Root limitUpEffectRoot = ssAsset.GetRootPrefab("gachaReslut_limitUp");
					// The animation plays on the first SsMotionView found under the single-card
					// panel.
					SsMotionView ssMotionView = this.singleCardPanel.transform.GetComponentInChildren<SsMotionView>();
					ssMotionView.PlayOnce(limitUpEffectRoot, Vector3.zero, true);
				}
			);
		}

		this.singleCardViewModel.AssetDictionary = assetDictionary;
		this.singleCardViewModel.UserCard = userCard;

		this.singleCardPanel.gameObject.SetActive (true);
		this.multiCardPanel.gameObject.SetActive (false);

		// Both buttons are hidden first and shown again only when a retry is allowed.
		UIUtil.TrySetActive(this.gachaSingleButtonMin, false);
		UIUtil.TrySetActive(this.gachaSingleButtonMax, false);
		if (this.retryAvailable) {
			UIUtil.TrySetActive(this.gachaSingleButtonMin, true);
			UIUtil.TrySetActive(this.gachaSingleButtonMax, true);
			this.gachaSingleButtonMin.Initialize(this.gacha, this.OnClickExecutingButton, this.assetDictionary);
			this.gachaSingleButtonMax.Initialize(this.gacha, this.OnClickExecutingButton, this.assetDictionary);
		}
	}

	private void SetUpMultiCardView() {
		this.singleCardPanel.gameObject.SetActive (false);
		this.multiCardPanel.gameObject.SetActive (true);

		UIUtil.TrySetActive(this.gachaMultiButtonMin, false);
		UIUtil.TrySetActive(this.gachaMultiButtonMax, false);

		if (this.retryAvailable) {
			UIUtil.TrySetActive (this.gachaMultiButtonMin, true);
			UIUtil.TrySetActive (this.gachaMultiButtonMax, true);
			this.gachaMultiButtonMin.Initialize (this.gacha, this.OnClickExecutingButton, this.assetDictionary);
			this.gachaMultiButtonMax.Initialize (this.gacha, this.OnClickExecutingButton, this.assetDictionary);
		}

		List<ScrollViewItem> scrollViewItems = new List<ScrollViewItem> ();

		// Each item receives its own index as a parameter, so each click closure keeps its own
		// position for CardDetailController.
		int index = 0;
		foreach (UserCard userCard in this.userCards) {
			scrollViewItems.Add (this.CreateScrollViewItem (userCard, index));
			index++;
		}
		this.scrollView.Initialize (scrollViewItems, 0);
	}

	/// <summary>
	/// Creates a list item bound to one card. Its click opens card detail with the chosen card id,
	/// the ids of all drawn cards, and this item's position.
	/// </summary>
	private ScrollViewItem CreateScrollViewItem(UserCard userCard, int index) {
		GameObject scrollViewItemPrefab = this.scrollView.ScrollViewItemPrefab;
		GameObject scrollViewItem = GameObjectUtil.CreateGameObject (scrollViewItemPrefab, this.gameObject);

		CardViewModel cardViewModel = ComponentUtil.GetComponent<CardViewModel> (scrollViewItem);
		cardViewModel.AssetDictionary = this.assetDictionary;
		cardViewModel.UserCard = userCard;

		ButtonScrollViewItem buttonScrollViewItem = scrollViewItem.GetComponent<ButtonScrollViewItem> ();
		buttonScrollViewItem.onClick = (_scrollViewItem) => {
			// The card is read back from the clicked item's view model, not from the userCard
			// argument.
			UserCard selectingUserCard = ComponentUtil.GetComponent<CardViewModel>(_scrollViewItem.gameObject).UserCard;
			GameKit.ControllerParameter parameter = new GameKit.ControllerParameter ();
			parameter.Add (CardDetailController.ParameterKey.UserCardID, selectingUserCard.CardId);
			List<int> userCardIds = new List<int> ();
			foreach(UserCard userCard_ in this.userCards) {
				userCardIds.Add(userCard_.CardId);
			}
			parameter.Add (CardDetailController.ParameterKey.UserCardIDs, userCardIds);
			parameter.Add (CardDetailController.ParameterKey.UserCardIndex, index);
			// The back action copies the stored parameters and sets IsFromBackKeyAction to true,
			// so this screen is rebuilt with the same data.
			parameter.BackKeyAction = () => {
				ControllerParameter backParam = new ControllerParameter(controllerParameter);
				backParam[ParameterKey.IsFromBackKeyAction] = true;
				AppApplication.SwitchController<GachaResultController>(backParam);
			};
			AppApplication.SwitchController<CardDetailController>(parameter);
		};

		return buttonScrollViewItem;
	}

	/// <summary>
	/// Returns true as soon as any card's count exceeds UserCard.MaxCardsCount. For example, with a
	/// maximum of 10, a card held 11 times triggers the warning.
	/// </summary>
	private bool IsIncludedOverCountCard() {
		foreach (var userCard in this.userCards) {
			if (userCard.CardsCount > UserCard.MaxCardsCount) {
				return true;
			}
		}

		return false;
	}
}
