/*
 * Plays the intro for a quest event: name, story title and number labels that ride on a sprite
 * animation chosen by event type and rarity. Initialize fills the labels and hides them.
 * ShowEventTitle adds a motion view above this one, waits, fetches the preloaded popup asset,
 * moves the label panel into a temporary view above the animation, plays the animation and binds
 * each label to an animation part. The load_story event pauses the animation until the caller's
 * startStory calls back, and start_fade_labels fades the labels out. When playback ends, the panel
 * returns, the binders are removed, the asset is released, and completion runs.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class QuestEventTransitionView : PlainView 
{
	public static GameObject Prefab
	{
		get { return Resources.Load<GameObject>("Prefabs/Quest/QuestEventTransitionView"); }
	}

	[SerializeField]
	private UIPanel textPanel;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel titleLabel;

	[SerializeField]
	private UILabel numberLabel;

	private QuestEvent questEvent;
	private SsMotionView ssMotionView;

	private static readonly float beforeTitleInterval;

    private static readonly float fadeInLabelsDuration = 0.333f;
    private static readonly float fadeOutLabelsDuration = 0.43f;

	private class PartsRootNames
	{
		public static readonly string EventAppearMini = "produce_event_appear_mini";
		public static readonly string EventAppearNormal = "produce_event_appear_normal";
		public static readonly string EventAppearRare = "produce_event_appear_rare";
		public static readonly string EventAppearAffection = "produce_event_appear_affection";
	}

	private class AnimationKey
	{
		public static readonly string LoadStory = "load_story";
		public static readonly string StartFadeLabels = "start_fade_labels";
	}

	private class ObjectNames
	{
		public static readonly string Panel = "p_panel";
		public static readonly string CharacterName = "p_event_characterName";
		public static readonly string StoryName = "p_event_storyName";
		public static readonly string StoryNumber = "p_event_storyNum";
	}

    public void Initialize(UserCurrentQuest userCurrentQuest, QuestEvent questEvent, List<UserCard> userCards)
	{
		this.questEvent = questEvent;
		// The labels stay invisible until ShowEventTitle fades the panel in.
		textPanel.alpha = 0;
		// ストーリー演出
		if (questEvent.IsCharacterEvent)
		{
			// The catalog name is used only when questEvent.Name is null; an empty string is kept
			// as it is.
			nameLabel.text = questEvent.Name ?? SingletonInstance<CharacterNameCatalog>.SharedInstance.GetName(questEvent.CharacterId);
			titleLabel.text = string.Empty;
			numberLabel.text = string.Empty;
		}
		else
        {
            // If no user card matches Summary.CardId, nameLabel keeps the text it already had.
            foreach (UserCard userCard in userCards)
            {
                if (userCard.CardId == questEvent.Summary.CardId)
                {
                    nameLabel.text = userCard.Name;
                    break;
                }
            }
            titleLabel.text = string.Format("[{0}]", questEvent.Summary.Name);
			// Shows this event's position in its series, for example "2/5".
			numberLabel.text = string.Format("{0}/{1}", questEvent.Num, questEvent.Summary.EventsCount);
		}
	}

	public void ShowEventTitle(Action <Action> startStory, Action completion)
	{
		Asset eventPopupAsset = null;
		// One layer above this view; the temporary label view below goes one layer higher, so the
		// labels draw over the animation.
		ssMotionView = this.ParentController().AddView<SsMotionView>(SsMotionView.Prefab, Layer.LayerDepth + 1);
        
		ActionChainManager chain = ActionChainManager.Create(gameObject);
		chain.Wait(beforeTitleInterval);
		chain.Add(delegate (Action onComplete)
			{
				// The step finishes only in the asset callback, so the next step always finds
				// eventPopupAsset set.
				Service<PreloadAssetService>.SharedInstance.GetAsset(PreloadAssetCodes.AnimationEventPopup, delegate (Asset preloadedAsset)
				{
					eventPopupAsset = preloadedAsset;
					onComplete();
				});
			});
		chain.Add(delegate ()
			{
				PlainView textView = this.ParentController().AddView<PlainView>(PlainView.Prefab, Layer.LayerDepth + 2);
                GameObjectUtil.BelongToParentGameObject(textPanel.gameObject, textView.gameObject);

                GameObject prefab = eventPopupAsset.GetObject<GameObject>(GetAppearAnimationPartsRootName());
                GameObject appearAnimationObject = ssMotionView.PlayOnce(prefab.GetComponent<Script_SpriteStudio_Root>(), Vector3.zero, true, (GameObject _) =>
				{
                    // The panel returns to this view before the temporary view closes, so it is
                    // not left under a closed view.
                    GameObjectUtil.BelongToParentGameObject(textPanel.gameObject, gameObject);
					textView.Close();

                    // アニメーションを閉じる時はBinderをdestroyしないとエラーになっちゃうっぽい・・
                    Destroy(textPanel.gameObject.GetComponent<TransformBinder>());
					Destroy(nameLabel.gameObject.GetComponent<TransformBinder>());
					Destroy(titleLabel.gameObject.GetComponent<TransformBinder>());
					Destroy(numberLabel.gameObject.GetComponent<TransformBinder>());

					// completion runs only after the release callback, not when the animation
					// ends.
					Service<AssetReleaseService>.SharedInstance.ReleaseLater(eventPopupAsset, delegate
					{
						completion();
					});
				});

                TweenAlpha.Begin(textPanel.gameObject, fadeInLabelsDuration, 1);

                var animationEvents = new Dictionary<string, Action>();

                animationEvents.Add(AnimationKey.LoadStory, delegate
                {
                    // アニメーション一時停止
                    SsMotionUtil.Pause(appearAnimationObject);
                    // ストーリーロードが終わったらアニメーション再開
                    startStory(delegate
                    {
                        SsMotionUtil.Restart(appearAnimationObject);
                    });
                });

                animationEvents.Add(AnimationKey.StartFadeLabels, delegate
                {
                    TweenAlpha.Begin(textPanel.gameObject, fadeOutLabelsDuration, 0);
                });

                SsMotionUtil.SetCallBack(appearAnimationObject, animationEvents);

                var nameObjectMap = SsMotionUtil.GetNameObjectMap(appearAnimationObject);

                // バインダーの設定（キャラ名）
				textPanel.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectNames.Panel]);
				nameLabel.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectNames.CharacterName]);
				titleLabel.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectNames.StoryName]);
				numberLabel.gameObject.AddComponent<TransformBinder>().Bind(nameObjectMap[ObjectNames.StoryNumber]);
			})
			.Execute();
	}

	/// <summary>
	/// Normal character events use the mini animation. Normal card events choose by rarity: Rare
	/// gets the rare animation, and Normal or any other rarity gets the normal one. Touch events
	/// get the affection animation, and any other type gets the normal one.
	/// </summary>
	private string GetAppearAnimationPartsRootName ()
	{
		if (questEvent.Type == QuestEvent.EventType.Normal)
		{
			if (questEvent.IsCharacterEvent)
			{
				return PartsRootNames.EventAppearMini;
			}

			switch (questEvent.Summary.RareType)
			{
				case QuestCardEventSummary.CardEventRareType.Normal:
					return PartsRootNames.EventAppearNormal;
				case QuestCardEventSummary.CardEventRareType.Rare:
					return PartsRootNames.EventAppearRare;
				default:
					return PartsRootNames.EventAppearNormal;
			}

		}
		else if (questEvent.Type == QuestEvent.EventType.Touch)
		{
			return PartsRootNames.EventAppearAffection;
		}

		return PartsRootNames.EventAppearNormal;
	}
	/// <summary>
	/// Closes the motion view that ShowEventTitle added; nothing is added to close if
	/// ShowEventTitle never ran.
	/// </summary>
	protected override void close()
	{
		if (ssMotionView != null)
		{
			ssMotionView.Close();
		}
	}
}
