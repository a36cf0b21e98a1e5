/*
 * Plays a quest event's result animations one after another and, when the character's love rank
 * rises, a rank-up scene that stays open until its button or the back key closes it. Initialize
 * stores the card and icon assets and hides the rank-up widgets. PlayStoryActions then loads the
 * event-result animation asset and builds a chain: every story action through PlayStoryAction, the
 * optional rank-up scene, at most one max-love dialog, release of the asset, and last the caller's
 * completion. The static lookup methods pick the animation part root to play for each story
 * action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameKit;

public class QuestEventView : MonoBehaviour
{
	[SerializeField]
	SsMotionView ssMotionView;
	[SerializeField]
	UIPanel loveRankPanel;
	[SerializeField]
	UILabel loveRankLabel;
	[SerializeField]
	UILabel loveRankCharacterText;
	[SerializeField]
	UILabel loveRankBonusText;
	[SerializeField]
	UILabel loveRankSubText;
	[SerializeField]
	UIEventListener loveRankButton;
	[SerializeField]
	QuestEventLoveRankUpLight loveRankUpLight;
	[SerializeField]
	UISprite blackCover;

	/// <summary>
	/// Set by Initialize. It supplies the icon asset code for the Love and Trust icons and the name
	/// used in the dialog and rank-up texts.
	/// </summary>
	UserCard eventUserCard;
	/// <summary>
	/// Holds the textures that the "replace-icon" material is swapped to, keyed by asset code.
	/// </summary>
	Dictionary<string, Asset> assetDictionary;
	Dictionary<string, Asset> eventAssetDictionary;
	/// <summary>
	/// Created anew on every PlayStoryActions call, inside the asset callback. PlayStoryAction
	/// reads it, so it only works after that callback has run.
	/// </summary>
	SsAnimationAsset eventResultAnimationAsset;
	SsAnimationAsset loveRankupAnimationAsset;

	/// <summary>
	/// Seconds the black cover takes to fade up to alpha 0.8 when the rank-up scene opens.
	/// </summary>
	static readonly float blackCoverFadeInDuration = 0.16667f;

	/// <summary>
	/// Part root names inside the event-result animation asset. LoveRankUp is looked up in the
	/// separate love-rankup asset instead.
	/// </summary>
	class PartsRootNames
	{
		public static readonly string
			Fever = "ani_eventResult_fever",
			Heart1 = "ani_eventResult_getHeart_01",
			Heart2 = "ani_eventResult_getHeart_02",
			Heart3 = "ani_eventResult_getHeart_03",
			JewelBlueSS = "ani_eventResult_getJewel_blue",
			JewelBlueS = "ani_eventResult_getJewel_blue_s",
			JewelBlueM = "ani_eventResult_getJewel_blue_m",
			JewelBlueL = "ani_eventResult_getJewel_blue_l",
			JewelRedSS = "ani_eventResult_getJewel_red",
			JewelRedS = "ani_eventResult_getJewel_red_s",
			JewelRedM = "ani_eventResult_getJewel_red_m",
			JewelRedL = "ani_eventResult_getJewel_red_l",
			JewelYellowSS = "ani_eventResult_getJewel_yellow",
			JewelYellowS = "ani_eventResult_getJewel_yellow_s",
			JewelYellowM = "ani_eventResult_getJewel_yellow_m",
			JewelYellowL = "ani_eventResult_getJewel_yellow_l",
			Coin = "ani_eventResult_getDia",
			ProducePoint = "ani_eventResult_getPpoint",
			SchoolCoin = "ani_eventResult_getCoin",
			ValentineFever = "ani_eventResult_getValentine_fever",
			Luck = "ani_eventResult_luck",
			Trust = "ani_eventResult_trust",
			LoveGreat = "ani_eventResult_affection_great",
			LoveGood = "ani_eventResult_affection_ok",
			LoveBad = "ani_eventResult_affection_bad",
			LoveRankUp = "rankup_affection";
	}

	/// <summary>
	/// Animation names played on parts whose action type is in upDownAnimationTypes.
	/// </summary>
	class AnimationNames
	{
		public static readonly string
			Up = "up",
			Down = "down";
	}

	/// <summary>
	/// Keys in the callback maps given to SsMotionUtil.SetCallBack, each tied to a sound or to
	/// showing the rank panel.
	/// </summary>
	class AnimationKey
	{
		public static readonly string
			AppearRankPop = "appear_rankpop",
			PlaySound = "play_sound",
			PlaySound2 = "play_sound2";
	}

	/// <summary>
	/// Names of objects inside the rank-up animation that the panel widgets are bound to, so the
	/// widgets follow them.
	/// </summary>
	class ObjectNames
	{
		public static readonly string
			LoveRankPanel = "p_panel",
			LoveRankText = "p_rank_text",
			LoveRankCharacterText = "p_text_aff_character",
			LoveRankBonusText = "p_text_aff_bonus",
			LoveRankSubText = "p_text_sub",
			LoveRankButtonPosition = "p_btn_position",
			LoveRankRotateRight = "p_rotate_light";
	}

	/// <summary>
	/// Action types whose part has separate "up" and "down" animations, chosen by the sign of the
	/// action's Point.
	/// </summary>
	List<QuestStoryAction.StoryActionType> upDownAnimationTypes = new List<QuestStoryAction.StoryActionType>()
	{
		QuestStoryAction.StoryActionType.Love,
		QuestStoryAction.StoryActionType.Fever,
		QuestStoryAction.StoryActionType.Luck,
		QuestStoryAction.StoryActionType.Trust
	};

	/// <summary>
	/// Must run before PlayStoryActions, because both fields are read while the actions play. The
	/// panel, light and cover start hidden so they only appear when the rank-up animation reaches
	/// its pop.
	/// </summary>
	public void Initialize (UserCard eventUserCard, Dictionary<string, Asset> assetDictionary)
	{
		this.eventUserCard = eventUserCard;
		this.assetDictionary = assetDictionary;
		loveRankPanel.gameObject.SetActive(false);
		loveRankUpLight.gameObject.SetActive(false);
		blackCover.alpha = 0f;
	}

	public void PlayStoryActions(QuestEventResult eventResult, Action completion)
	{
		// The whole chain is built inside this callback, so no step runs before the event-result
		// asset has arrived.
		Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventResult, delegate(Asset _eventResultAsset) {
			eventResultAnimationAsset = new SsAnimationAsset();
			eventResultAnimationAsset.Initialize (_eventResultAsset);

			// Steps run in the order they are added. Each lambda gets a callback and calls it when
			// its part is done, which moves the chain on to the next step.
			ActionChainManager actionChainManager = ActionChainManager.Create(gameObject);
			// Starting at index 0 plays every story action in turn before the chain moves on.
			actionChainManager.Add((Action _completion) => PlayStoryAction(0, eventResult, _completion));
			// The rank-up scene runs only when CharacterLove is present and RankUpNow is set. It
			// loads its own asset and releases that asset after the scene is closed.
			if (eventResult.CharacterLove != null && eventResult.CharacterLove.RankUpNow)
			{
				actionChainManager.Add ((Action _completion) => {
					Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationLoveRankup, delegate(Asset _loveRankupAsset) {
						loveRankupAnimationAsset = new SsAnimationAsset();
						loveRankupAnimationAsset.Initialize (_loveRankupAsset);
						PlayLoveRankUpAnimation (eventResult, eventUserCard, delegate {
							Service<AssetReleaseService>.SharedInstance.ReleaseLater(_loveRankupAsset, _completion);
						});
					});
				});
			}

			// IsMaxCharacterLoveNow is checked first, so when both flags are set only its message
			// is shown. The dialogs are not cancelable, so the chain moves on only when OK is
			// pressed.
			if (eventResult.IsMaxCharacterLoveNow)
			{
				actionChainManager.Add ((Action _completion) => {
					string message = string.Format(AppLocalization.Dictionary.QuestEventMaxCharacterLoveNowMessageFormat, eventUserCard.FullName);
					this.ParentController ().ShowDialogView (message, okCompleted: _completion, cancelable: false);
				});
			}
			else if (eventResult.IsMaxCharacterLove)
			{
				actionChainManager.Add ((Action _completion) => {
					string message = string.Format(AppLocalization.Dictionary.QuestEventMaxCharacterLoveMessageFormat, eventUserCard.FullName);
					this.ParentController ().ShowDialogView (message, okCompleted: _completion, cancelable: false);
				});
			}

			// The event-result asset is released after every step that plays from it, and before
			// the caller's completion is invoked.
			actionChainManager.Add((Action _completion) => {
				Service<AssetReleaseService>.SharedInstance.ReleaseLater(_eventResultAsset, _completion);
			});
			actionChainManager.Add(completion);
			actionChainManager.Execute();
		});
	}

	/// <summary>
	/// Works by recursion. It plays the action at index, and that animation's finish callback calls
	/// this method with index + 1. Once index reaches the count, it invokes completion. With 3
	/// actions it plays 0, 1 and 2, then finishes at index 3. An empty list finishes at once.
	/// </summary>
	void PlayStoryAction (int index, QuestEventResult eventResult, Action completion)
	{
		if (index < eventResult.StoryActions.Count)
		{
			QuestStoryAction.StoryActionType type = eventResult.StoryActions [index].Type;
			string partsRootName = GetStoryActionPartsRootName (eventResult.StoryActions [index], eventResult.Type, eventResult.CharacterHeart);
			Script_SpriteStudio_Root eventRoot = eventResultAnimationAsset.GetRootPrefab (partsRootName);
			GameObject eventObject = null;
			if (upDownAnimationTypes.Contains (type)) 
			{
				// A Point above 0 plays "up". Zero or a negative Point plays "down", so a Point of
				// 0 counts as a fall.
				string upDownAnimationName;
				if (eventResult.StoryActions [index].Point > 0) 
					upDownAnimationName = AnimationNames.Up;
				else
					upDownAnimationName = AnimationNames.Down;
				eventObject = ssMotionView.PlayOnce (eventRoot, upDownAnimationName, Vector3.zero, true, delegate(GameObject _eventObject) {
					PlayStoryAction (index + 1, eventResult, completion);
				});
			}
			else 
			{
				eventObject = ssMotionView.PlayOnce (eventRoot, Vector3.zero, true, delegate(GameObject _eventObject) {
					PlayStoryAction (index + 1, eventResult, completion);
				});
			}

			// Love and Trust parts have a "replace-icon" material whose texture is set to the
			// event card's icon taken from assetDictionary.
			if (type == QuestStoryAction.StoryActionType.Love || type == QuestStoryAction.StoryActionType.Trust)
			{
				Script_SpriteStudio_Root root = eventObject.GetComponentInChildren<Script_SpriteStudio_Root> ();
				SsMotionUtil.SetMaterialTexture (root, "replace-icon", assetDictionary, eventUserCard.IconAssetCode);
			}

			// A new map is built for each action. Its sound keys fire while this action's
			// animation plays.
			Dictionary<string, Action> callBackMap = new Dictionary<string, Action>();
			callBackMap.Add (AnimationKey.PlaySound, delegate {
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.GetCard3);
			});
			callBackMap.Add (AnimationKey.PlaySound2, delegate {
				CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
			});

			SsMotionUtil.SetCallBack (eventObject, callBackMap);
		}
		else
			completion.Invoke ();
	}

	/// <summary>
	/// Maps an action type straight to a part root. Heart, Jewel and Love depend on more data and
	/// are passed to helper methods. Any other type returns null.
	/// </summary>
	public static string GetStoryActionPartsRootName(
		QuestStoryAction storyAction, QuestEventResult.ResultType resultType, CharacterHeart characterHeart)
	{
		switch (storyAction.Type)
		{
			case QuestStoryAction.StoryActionType.Fever:
				return PartsRootNames.Fever;
			case QuestStoryAction.StoryActionType.Heart:
				return GetHeartStoryActionPartsRootName(storyAction, characterHeart);
			case QuestStoryAction.StoryActionType.Jewel:
				return GetJewelStoryActionPartsRootName(storyAction);
			case QuestStoryAction.StoryActionType.Luck:
				return PartsRootNames.Luck;
			case QuestStoryAction.StoryActionType.Trust:
				return PartsRootNames.Trust;
			case QuestStoryAction.StoryActionType.Love:
				return GetLoveStoryActionPartsRootName (storyAction, resultType);
			case QuestStoryAction.StoryActionType.Coin:
				return PartsRootNames.Coin;
			case QuestStoryAction.StoryActionType.ProducePoint:
				return PartsRootNames.ProducePoint;
			case QuestStoryAction.StoryActionType.SchoolCoin:
				return PartsRootNames.SchoolCoin;
			case QuestStoryAction.StoryActionType.ValentineFever:
				return PartsRootNames.ValentineFever;
			default:
				return null;
		}
	}

	/// <summary>
	/// Heart3 is chosen when more hearts were added than are now held, or when the added count
	/// reaches MaxHeartsCount. Otherwise the choice follows HeartsCount. For example, HeartsCount 2
	/// with 1 added gives Heart2, while HeartsCount 1 with 2 added gives Heart3. A count of 0 gives
	/// Heart3, and counts above 2 fall back to Heart1.
	/// </summary>
	static string GetHeartStoryActionPartsRootName(
		QuestStoryAction storyAction, CharacterHeart characterHeart)
	{
		if (characterHeart.AddedHeartsCount > characterHeart.HeartsCount || 
			characterHeart.AddedHeartsCount >= QuestConstants.MaxHeartsCount)
			return PartsRootNames.Heart3;
		switch (characterHeart.HeartsCount)
		{
			case 1:
				return PartsRootNames.Heart1;
			case 2:
				return PartsRootNames.Heart2;
			case 0:
				return PartsRootNames.Heart3;
			default:
				return PartsRootNames.Heart1;
		}
	}

	/// <summary>
	/// Sorts jewel types by their count in JewelsMap, largest first, because the comparer puts
	/// type2 before type1. The type at the front picks the part. For example, {RedS: 2, BlueM: 5}
	/// gives JewelBlueM. The map must not be empty, since index 0 is read. Among equal counts,
	/// List.Sort does not fix which type comes first.
	/// </summary>
	static string GetJewelStoryActionPartsRootName(QuestStoryAction storyAction)
	{
		List<Jewel.Type> jewelTypes =
			new List<Jewel.Type>(storyAction.JewelsMap.Keys);
		jewelTypes.Sort ((Jewel.Type type1, Jewel.Type type2) => 
			storyAction.JewelsMap[type2].CompareTo (storyAction.JewelsMap[type1]));
		switch (jewelTypes [0])
		{
		case Jewel.Type.RedSS:
			return PartsRootNames.JewelRedSS;
		case Jewel.Type.RedS:
			return PartsRootNames.JewelRedS;
		case Jewel.Type.RedM:
			return PartsRootNames.JewelRedM;
		case Jewel.Type.RedL:
			return PartsRootNames.JewelRedL;
		case Jewel.Type.BlueSS:
			return PartsRootNames.JewelBlueSS;
		case Jewel.Type.BlueS:
			return PartsRootNames.JewelBlueS;
		case Jewel.Type.BlueM:
			return PartsRootNames.JewelBlueM;
		case Jewel.Type.BlueL:
			return PartsRootNames.JewelBlueL;
		case Jewel.Type.YellowSS:
			return PartsRootNames.JewelYellowSS;
		case Jewel.Type.YellowS:
			return PartsRootNames.JewelYellowS;
		case Jewel.Type.YellowM:
			return PartsRootNames.JewelYellowM;
		case Jewel.Type.YellowL:
			return PartsRootNames.JewelYellowL;
		default:
			return null;
		}
	}

	/// <summary>
	/// Picks the part by the event's result grade. Any grade other than Bad or Great uses LoveGood.
	/// </summary>
	static string GetLoveStoryActionPartsRootName(
		QuestStoryAction storyAction, QuestEventResult.ResultType type)
	{
		switch (type) {
		case QuestEventResult.ResultType.Bad:
			return PartsRootNames.LoveBad;
		case QuestEventResult.ResultType.Good:
			return PartsRootNames.LoveGood;
		case QuestEventResult.ResultType.Great:
			return PartsRootNames.LoveGreat;
		default:
			return PartsRootNames.LoveGood;
		}
	}

	/// <summary>
	/// Binds the panel widgets to named objects in the rank-up animation, fills their texts, and
	/// fades in the black cover. The AppearRankPop callback shows the panel and light in step with
	/// the animation. After the animation finishes, the button becomes clickable and a close action
	/// is registered with BackKeyService. Closing hides the widgets, clears the cover, destroys the
	/// binders and the animation object, and then invokes completion.
	/// </summary>
	void PlayLoveRankUpAnimation(QuestEventResult eventResult, UserCard eventUserCard, Action completion)
	{
		Script_SpriteStudio_Root loveRankUpObjectRoot = loveRankupAnimationAsset.GetRootPrefab(PartsRootNames.LoveRankUp);
		GameObject loveRankUpObject =
			ssMotionView.PlayOnce(loveRankUpObjectRoot, Vector3.zero, false, delegate(GameObject _loveRankUpObject) {
			// The button's collider is turned on here, after the animation has finished playing.
			loveRankButton.GetComponent<Collider>().enabled = true;

			Action closeLoveRankUpScene = delegate {
				loveRankButton.gameObject.SetActive(false);
				loveRankLabel.gameObject.SetActive(false);
				loveRankCharacterText.gameObject.SetActive(false);
				loveRankBonusText.gameObject.SetActive(false);
				loveRankSubText.gameObject.SetActive(false);
				loveRankUpLight.gameObject.SetActive(false);
				blackCover.alpha = 0f;
				Destroy(loveRankPanel.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankLabel.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankCharacterText.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankBonusText.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankSubText.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankButton.gameObject.GetComponent<TransformBinder>());
				Destroy(loveRankUpLight.gameObject.GetComponent<TransformBinder>());
				Destroy(_loveRankUpObject);
				completion.Invoke();
			};

			Service<BackKeyService>.SharedInstance.AddViewType(closeLoveRankUpScene);
			// The button click goes through BackKeyService.Execute, so the button and the back key
			// close the scene the same way.
			loveRankButton.onClick = delegate (GameObject _go) {
				Service<BackKeyService>.SharedInstance.Execute();
			};
		});

		Dictionary<string, Action> loveRankUpCallBackMap = new Dictionary<string, Action>();
		loveRankUpCallBackMap.Add(AnimationKey.AppearRankPop, delegate {
			loveRankPanel.gameObject.SetActive(true);
			loveRankUpLight.gameObject.SetActive(true);
			loveRankUpLight.StartRotation();
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.LevelUpUser);
		});
		SsMotionUtil.SetCallBack(loveRankUpObject, loveRankUpCallBackMap);

		// Each name in ObjectNames must exist in this map, or the Dictionary indexer throws
		// KeyNotFoundException.
		Dictionary<string, GameObject> loveRankUpObjectMap = 
			SsMotionUtil.GetNameObjectMap(loveRankUpObject);
		ComponentUtil.GetComponent<TransformBinder>(loveRankPanel.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankPanel]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankLabel.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankText]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankCharacterText.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankCharacterText]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankBonusText.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankBonusText]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankSubText.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankSubText]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankButton.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankButtonPosition]);
		ComponentUtil.GetComponent<TransformBinder>(loveRankUpLight.gameObject)
			.Bind(loveRankUpObjectMap[ObjectNames.LoveRankRotateRight]);

		loveRankLabel.text = eventResult.CharacterLove.Rank.ToString();
		loveRankCharacterText.text = string.Format(
			AppLocalization.Dictionary.QuestEventLoveRankUpCharacterTextLabel,
			SingletonInstance<CharacterNameCatalog>.SharedInstance.GetFirstName(eventUserCard.CharacterId));
		loveRankBonusText.text = string.Format(
			AppLocalization.Dictionary.QuestEventLoveRankUpBonusTextLabel, eventResult.CharacterLove.BonusName);
		loveRankSubText.text = AppLocalization.Dictionary.QuestEventLoveRankUpSubTextLabel;

		// Fades the cover to alpha 0.8. Closing the scene sets the alpha straight back to 0
		// without a tween.
		TweenAlpha.Begin(blackCover.gameObject, blackCoverFadeInDuration, 0.8f);
	}
}
