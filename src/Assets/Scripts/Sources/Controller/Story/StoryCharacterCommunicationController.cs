/*
 * Ends a story by asking the player to answer the quest event, then records which choice was
 * picked. When the story ends, the controller may first show a tutorial popup. It then runs one of
 * three answer modes, chosen by the event type: a shuffled word list in a modal, a tap on a body
 * region of the character, or a stroke across regions until enough distance has built up. Each
 * mode finishes in OnClickAnswer, which maps the chosen value back to its key, stores it in
 * SelectedKey and calls the base EndStory. ReadParagraph must set the quest event before the story
 * ends, because a null event skips all answering.
 */
using System;
using System.Collections.Generic;
using GameKit;
using UnityEngine;
using UniRx;

public class StoryCharacterCommunicationController : StoryController
{
	/// <summary>
	/// Pairs each body region with a neighbour in both directions. When the touched region is not
	/// among the choices, its partner is tried instead. Mademoiselle has no partner, so a miss
	/// there is final.
	/// </summary>
	private static readonly Dictionary<QuestEvent.EventTouchPosition, QuestEvent.EventTouchPosition> alternatePositionsMap
		= new Dictionary<QuestEvent.EventTouchPosition, QuestEvent.EventTouchPosition>() {
			{ QuestEvent.EventTouchPosition.Hair, QuestEvent.EventTouchPosition.Face },
			{ QuestEvent.EventTouchPosition.Face, QuestEvent.EventTouchPosition.Hair },
			{ QuestEvent.EventTouchPosition.Chest, QuestEvent.EventTouchPosition.Stomach },
			{ QuestEvent.EventTouchPosition.Stomach, QuestEvent.EventTouchPosition.Chest },
			{ QuestEvent.EventTouchPosition.LeftArm, QuestEvent.EventTouchPosition.RightArm },
			{ QuestEvent.EventTouchPosition.RightArm, QuestEvent.EventTouchPosition.LeftArm }
		};

	public class ParameterKey
	{
		public static readonly string QuestEvent = typeof(QuestEvent).Name;
	}

	public static string PrefabDirPath
	{
		get
		{
			return "Prefabs/Story";
		}
	}

	public static string PrefabName
	{
		get
		{
			return "StoryCharacterCommunicationController";
		}
	}

	/// <summary>
	/// Key in the choices map of the picked answer. It is an empty string when no choice value
	/// matched.
	/// </summary>
	public string SelectedKey { get; private set; }

	/// <summary>
	/// Recomputed by FindLastBackground on every read and never cached.
	/// </summary>
	public string LastBackground
	{
		get
		{
			return FindLastBackground();
		}
	}

	[SerializeField]
	private UISprite touchNaviMessage;
	[SerializeField]
	private UILabel touchNaviMessageLabel;

	private QuestEvent questEvent;

	public override void onAppear()
	{
		// ParameterKey.QuestEvent is the type name, so the caller must store the event under that
		// exact key.
		QuestEvent questEvent = controllerParameter.GetValue<QuestEvent>(ParameterKey.QuestEvent);

		ReadParagraph(story.Paragraphs, questEvent, this.assets);
	}

	public void ReadParagraph(List<Paragraph> paragraphs, QuestEvent questEvent, Dictionary<string, Asset> assets)
	{
		// Hides the touch prompt at the start of every read. The touch and stroke modes turn it
		// back on when the story ends.
		UIUtil.TrySetActive(touchNaviMessage, false);
		// CheckTutorial and EndStoryCore both read this later.
		this.questEvent = questEvent;
		this.assets.Merge(assets);
		ReadParagraph(paragraphs);
	}

	public void ReloadCharacters(List<Paragraph> paragraphs, Dictionary<string, Asset> assets, Action completion)
	{
		// A throwaway Story that only carries the paragraphs into characterHelper.Initialize.
		// Characters are shown before completion, which may be null.
		var story = new Story();
		story.Paragraphs = paragraphs;
		this.assets.Merge(assets);
		characterHelper.Initialize(story, this.assets, () =>
		{
			characterHelper.ShowCharacters();
			if (completion != null)
			{
				completion();
			}
		});
	}

	protected override void EndStory()
	{
		// A true result means a popup chain has started, and that chain calls EndStoryCore itself
		// once the tutorial is passed.
		if (!CheckTutorial())
		{
			EndStoryCore();
		}
	}

	/// <summary>
	/// Checks run in order, and the first matching tutorial wins. Because the Normal check comes
	/// before the card-event check, a normal card event shows Quest1_4 rather than Quest2_2 while
	/// QuestEventNormal is still playable.
	/// </summary>
	private bool CheckTutorial()
	{
		//チュートリアル終わってたら進む
		if (TutorialConductor.IsTutorialFinished())
		{
			return false;
		}

		if (questEvent == null)
		{
			return false;
		}

		if (questEvent.CharacterId == 31 || questEvent.CharacterId == 32)
		{
			return false;
		}
		if (TutorialConductor.IsPlayable(TutorialConductor.TutorialType.QuestEventNormal) && questEvent.Type == QuestEvent.EventType.Normal)
		{
			//クエスト1-4のチュートリアルポップアップ表示して終わる
			TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest1_4)
				.SelectMany((_) =>
				{
					// The popup finishes first, then the tutorial is marked passed, and only then
					// does Subscribe run EndStoryCore.
					return TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.QuestEventNormal);
				})
				.Subscribe((_) =>
				{
					//最後のページの次はモーダルに行ってしまうので、次へに行く
					EndStoryCore();
				});
			return true;
		}
		else if (TutorialConductor.IsPlayable(TutorialConductor.TutorialType.QuestEventTouch) && questEvent.Type == QuestEvent.EventType.Touch)
		{
			//クエスト2-1のチュートリアルポップアップ表示して終わる
			TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest2_1)
				.SelectMany((_) =>
				{
					return TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.QuestEventTouch);
				})
				.Subscribe((_) =>
				{
					//最後のページの次はモーダルに行ってしまうので、次へに行く
					EndStoryCore();
				});
			return true;
		}
		else if (TutorialConductor.IsPlayable(TutorialConductor.TutorialType.QuestEventCourse1) && questEvent.Type == QuestEvent.EventType.Normal && questEvent.IsCardEvent)
		{
			//クエスト2-2のチュートリアルポップアップ表示して終わる
			TutorialConductor.ViewPopupAsObservable(this, TutorialPopupTaskHolder.TaskType.Quest2_2)
				.SelectMany((_) =>
				{
					return TutorialConductor.PassTutorialAsObservable(TutorialConductor.TutorialType.QuestEventCourse1);
				})
				.Subscribe((_) =>
				{
					//最後のページの次はモーダルに行ってしまうので、次へに行く
					EndStoryCore();
				});
			return true;
		}


		return false;
	}

	private void EndStoryCore()
	{
		// Assigning null removes every handler added by an earlier session, so the += in the touch
		// and stroke modes starts from an empty handler list.
		SetTouchable(false);

		//コミュ終了時はタップ（押さえっぱなし）をクリアしておく
		characterHelper.OnTap = null;
		characterHelper.OnPress = null;
		characterHelper.OnDrag = null;

		//選択肢を取得して、イベントタイプごとの処理を実行する
		if (questEvent != null)
		{
			switch (questEvent.Type)
			{
				case QuestEvent.EventType.Normal:
					CommunicateWithWord(questEvent.ChoicesMap);
					break;

				case QuestEvent.EventType.Touch:
					CommunicateWithTouch(questEvent.ChoicesMap);
					break;

				case QuestEvent.EventType.Stroke:
					CommunicationWithStroke(questEvent.ChoicesMap);
					break;

				default:
					break;
			}
		}
		else
		{
			base.EndStory();
		}
	}

	//単語から選択肢を選択する
	private void CommunicateWithWord(Dictionary<string, string> choicesMap)
	{
		// Collects the values, not the keys. OnClickAnswer later maps the picked value back to its
		// key.
		var shuffledList = new List<string>();

		foreach (var kvp in choicesMap)
		{
			shuffledList.Add(kvp.Value);
		}

		// Fisher–Yates shuffle. The int Range upper bound is exclusive, so i + 1 lets j equal i.
		// With three items, i=2 swaps with any of 0..2, then i=1 swaps with 0 or 1.
		for (int i = shuffledList.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			var tmp = shuffledList[i];
			shuffledList[i] = shuffledList[j];
			shuffledList[j] = tmp;
		}

		QuestSelectOneView view = this.ParentController().PresentModalView<QuestSelectOneView>(QuestSelectOneView.Prefab, LayerDefine.LayerDepth.SecondUILayerL4);
		// The view returns the chosen string, and it is closed before the answer is handled.
		view.Initialize(AppLocalization.Dictionary.SelectOne, shuffledList, (_selected) =>
		{
			view.Close();
			OnClickAnswer(choicesMap, _selected);
		});
	}

	//タッチで選択肢を選択する
	private void CommunicateWithTouch(Dictionary<string, string> choicesMap)
	{
		HideUI();

		touchNaviMessage.gameObject.SetActive(true);
		touchNaviMessageLabel.TrySetText(AppLocalization.Dictionary.SomewhereTap);

		// A direct match is tried first, then the partner region. Example: if the choices hold
		// only Face's id and Hair is tapped, touchedPosition becomes Face and Face's id is
		// answered.
		characterHelper.OnTap += (_key, _hitArea) =>
		{
			var touchedPosition = ConvertHitAreaToEventTouchPositionType(_hitArea);
			if (!IsHitAreaContainsChoicesMap(choicesMap, _hitArea))
			{
				// 当たったところが choicesMap に登録されていなくて
				if (!alternatePositionsMap.ContainsKey(touchedPosition))
				{
					// alternatePositionsMapにも登録されていなかったらおしまい
					return;
				}

				// alternatePositionsMapに登録されていあたら部位を変換する
				touchedPosition = alternatePositionsMap[touchedPosition];

				// 変換後の部位がchoicesMapに含まれていなかったらおしまい
				if (!choicesMap.ContainsValue(getTouchPositionId(touchedPosition)))
				{
					return;
				}
			}

			// Taps are turned off and the prompt hidden only when a tap resolves to a choice.
			// Misses leave tapping enabled for another try.
			characterHelper.SetEnableTap(false);
			touchNaviMessage.gameObject.SetActive(false);
			ShowUI();

			OnClickAnswer(choicesMap, getTouchPositionId(touchedPosition));
		};

		// Tapping is enabled only after the handler is attached.
		characterHelper.SetEnableTap(true);
	}

	private void CommunicationWithStroke(Dictionary<string, string> choicesMap)
	{
		HideUI();

		touchNaviMessage.TrySetActive(true);
		touchNaviMessageLabel.TrySetText(AppLocalization.Dictionary.SomewhereStroke);

		//ストロークで選択肢を選択する
		var view = this.AddView<StrokeInteractionView>(StrokeInteractionView.Prefab, LayerDefine.LayerDepth.SecondUILayerL3);

		//選択肢から触れる位置とストロークの距離のマップ情報を作る
		var answerIdTouchPositionTypeIdMap = new Dictionary<string, string>();
		// The overall threshold is the sum of the per-choice thresholds. For example, choices with
		// thresholds 30 and 20 need 50 in total.
		var thresholdDistance = 0;
		//タッチするモーションを取得できるように
		var touchPositionTypeIdMotionNameMap = new Dictionary<string, string>();
		foreach (var kvp in choicesMap)
		{
			// Each choice value is parsed into a region id, a threshold and a motion name.
			var strokeEventChoiceValue = new QuestEvent.StokeEventChoiceValue(kvp.Value);
			var touchPositionTypeId = strokeEventChoiceValue.TouchPositionTypeId;

			answerIdTouchPositionTypeIdMap.Add(kvp.Key, touchPositionTypeId);
			//選択肢ごとのしきい値を足していけば全体のしきい値が作れる気がする
			thresholdDistance += strokeEventChoiceValue.Threshold;
			// Add throws if two choices share a region id, so each region may appear in only one
			// choice.
			touchPositionTypeIdMotionNameMap.Add(touchPositionTypeId, strokeEventChoiceValue.MotionName);
		}

		//埋まってるか見る用
		var touchPositionTypeIdStrokeDistanceMap = new Dictionary<string, float>();

		// 前回の位置
		Vector2? lastTouchPosition = null;
		// 前回のタップのタイプ
		string lastTouchPositionTypeId = null;

		// Pressing down starts a stroke and records which choice region, if any, is under the
		// finger. Releasing ends the stroke and wipes all accumulated distances, so progress
		// restarts with each new press.
		characterHelper.OnPress += (_key, _worldPosition, _state, _hitArea) =>
		{
			lastTouchPosition = PositionUtil.ConvertPositionWorldToLocal(_worldPosition, TouchLayer.gameObject);
			view.UpdatePosition(lastTouchPosition.Value);

			if (_state)
			{
				view.BeginStroke();

				string touchPositionTypeId = null;
				if (_hitArea.HasValue)
				{
					// 対象人物の部位タイプに変換する
					var answerTouchPositionType = ConvertHitAreaToTargetEventTouchPositionType(answerIdTouchPositionTypeIdMap, _hitArea.Value);

					if (answerTouchPositionType.HasValue)
					{
						touchPositionTypeId = getTouchPositionId(answerTouchPositionType.Value);
					}
				}

				lastTouchPositionTypeId = touchPositionTypeId;
			}
			else
			{
				view.EndStroke();

				// 他の部分にはみ出すのももう許さない
				touchPositionTypeIdStrokeDistanceMap.Clear();

				lastTouchPositionTypeId = null;
			}
		};

		// Distance grows only while consecutive samples stay on the same choice region. Moving
		// onto another region counts from the next sample onward.
		characterHelper.OnDrag += (_key, _worldPosition, _delta, _hitArea) =>
		{
			var touchPosition = PositionUtil.ConvertPositionWorldToLocal(_worldPosition, TouchLayer.gameObject);
			view.UpdatePosition(touchPosition);

			string touchPositionTypeId = null;
			if (_hitArea.HasValue)
			{
				// 対象人物の部位タイプに変換する
				var answerTouchPositionType = ConvertHitAreaToTargetEventTouchPositionType(answerIdTouchPositionTypeIdMap, _hitArea.Value);
				if (answerTouchPositionType.HasValue)
				{
					touchPositionTypeId = getTouchPositionId(answerTouchPositionType.Value);
				}
			}

			if (lastTouchPositionTypeId != null && lastTouchPositionTypeId == touchPositionTypeId)
			{
				//選択肢のタイプと同じだったらストロークの距離を更新する
				// 部位が同じだったらモーションが割り込んでいないか見る
				if (!characterHelper.IsPlayingMotion(_key))
				{
					// 部位ご種類別のモーションに変更する
					var charaMotion = new StoryCharaMotion();
					charaMotion.MainMotion = touchPositionTypeIdMotionNameMap[touchPositionTypeId];

					var motionParameters = new Dictionary<string, StoryCharaMotion>();
					motionParameters.Add(_key, charaMotion);
					characterHelper.SetMotion(motionParameters);
				}

				// 触れた部位の初めての登録だったら0初期化する
				if (touchPositionTypeIdStrokeDistanceMap.ContainsKey(touchPositionTypeId) == false)
				{
					touchPositionTypeIdStrokeDistanceMap.Add(touchPositionTypeId, 0);
				}

				// 前回のポジション取れてたら距離取っちゃう
				if (lastTouchPosition.HasValue)
				{
					//画面が小さすぎると触れた点が飛んじゃうのでごまかしで1/10にしとく
					var distance = Vector2.Distance(lastTouchPosition.Value, touchPosition) / 10;

					touchPositionTypeIdStrokeDistanceMap[touchPositionTypeId] += distance;

					LogUtil.DebugLog(string.Format("touchPositionType stroke distance : touchPositionTypeId {0}, touchPositionTypeIdStrokeDistance {1}",
																touchPositionTypeId, touchPositionTypeIdStrokeDistanceMap[touchPositionTypeId]));
				}

				//各部位の距離を足して全体の距離を作る
				var totalStrokeDistance = 0f;
				// 全体の距離応距離の足し算
				foreach (var distance in touchPositionTypeIdStrokeDistanceMap.Values)
				{
					totalStrokeDistance += distance;
				}
				view.UpdateProgressValue(totalStrokeDistance, thresholdDistance);

				LogUtil.DebugLog(string.Format("total stroke distance : totalStrokeDistance {0}", totalStrokeDistance));

				//しきい値超えたらストロークイベント発生
				if ((int)totalStrokeDistance >= thresholdDistance)
				{
					characterHelper.SetEnableTap(false);
					view.PlayAchievementAnimation(() =>
					{
						touchNaviMessage.TrySetActive(false);
						view.Close();
						ShowUI();

						// 一番触れた部位を選択肢にする
						string oneMostTouchedPositionTypeId = null;
						var maxTouchedTouchPositionTypeDistance = 0f;
						foreach (var kvp in touchPositionTypeIdStrokeDistanceMap)
						{
							if (kvp.Value > maxTouchedTouchPositionTypeDistance)
							{
								maxTouchedTouchPositionTypeDistance = kvp.Value;
								oneMostTouchedPositionTypeId = kvp.Key;
							}
						}

						// Passes the key-to-region-id map, so OnClickAnswer returns the key whose
						// region id matches.
						OnClickAnswer(answerIdTouchPositionTypeIdMap, oneMostTouchedPositionTypeId);

					});
				}
			}

			// Updated on every drag, even off a choice region, so a later sample compares against
			// this one.
			lastTouchPosition = touchPosition;
			lastTouchPositionTypeId = touchPositionTypeId;
		};

		characterHelper.SetEnableTap(true);
	}

	// HitAreaの部位が選択肢に含まれているか調べる
	private bool IsHitAreaContainsChoicesMap(Dictionary<string, string> choicesMap, L2DHitArea.HitAreaType hitAreaType)
	{
		// Checks only the direct region, without trying the partner region.
		var touchedPosition = ConvertHitAreaToEventTouchPositionType(hitAreaType);
		return choicesMap.ContainsValue(getTouchPositionId(touchedPosition));
	}

	// HitAreaの文字列からQuestEvent.EventTouchPosition.Xに変換する
	private QuestEvent.EventTouchPosition ConvertHitAreaToEventTouchPositionType(L2DHitArea.HitAreaType hitAreaType)
	{
		// Any hit area not listed below falls back to Hair.
		var pos = QuestEvent.EventTouchPosition.Hair;

		switch (hitAreaType)
		{
			case L2DHitArea.HitAreaType.Hair:
				pos = QuestEvent.EventTouchPosition.Hair;
				break;

			case L2DHitArea.HitAreaType.Face:
				pos = QuestEvent.EventTouchPosition.Face;
				break;

			case L2DHitArea.HitAreaType.Chest:
				pos = QuestEvent.EventTouchPosition.Chest;
				break;

			case L2DHitArea.HitAreaType.Stomach:
				pos = QuestEvent.EventTouchPosition.Stomach;
				break;

			case L2DHitArea.HitAreaType.RightUpperArm:
			case L2DHitArea.HitAreaType.RightForeArm:
				pos = QuestEvent.EventTouchPosition.RightArm;
				break;

			case L2DHitArea.HitAreaType.LeftUpperArm:
			case L2DHitArea.HitAreaType.LeftForeArm:
				pos = QuestEvent.EventTouchPosition.LeftArm;
				break;

			case L2DHitArea.HitAreaType.Mademoiselle:
				pos = QuestEvent.EventTouchPosition.Mademoiselle;
				break;

			default:
				break;
		}
		return pos;
	}

	// 対象人物の該当部位に変換する（ターゲットが含まれていない場合は近い部位を返す）
	// 近い部位を返す場合は変換する際に、alternatePositionsMapも参照する
	private QuestEvent.EventTouchPosition? ConvertHitAreaToTargetEventTouchPositionType(Dictionary<string, string> answerIdTouchPositionTypeIdMap, L2DHitArea.HitAreaType hitAreaType)
	{
		// 対象人物の部位タイプに変換する
		var answerTouchPositionType = ConvertHitAreaToEventTouchPositionType(hitAreaType);

		// 対象人物の変換された部位を含んでいたら返す
		if (answerIdTouchPositionTypeIdMap.ContainsValue(getTouchPositionId(answerTouchPositionType)))
		{
			// The touched region itself is a choice, so it wins over its partner.
			return answerTouchPositionType;
		}

		// 対象人物が含まれていなかったら、変換列でさらに代替位置が見つかるか調べる
		if (alternatePositionsMap.ContainsKey(answerTouchPositionType)
			&& answerIdTouchPositionTypeIdMap.ContainsValue(getTouchPositionId(alternatePositionsMap[answerTouchPositionType])))
		{
			// 変換列で見つかった、変換されたタイプを返す
			return alternatePositionsMap[answerTouchPositionType];
		}

		// 触れた場所にも代替場所にも条件の部位がなかったらだめ
		return null;
	}

	public void OnClickAnswer(Dictionary<string, string> choicesMap, string selectedValue)
	{
		// If several values match, the last one wins. With no match, or a null selectedValue, the
		// key stays empty.
		string selectedKey = string.Empty;
		foreach (var kvp in choicesMap)
		{
			if (kvp.Value.Equals(selectedValue))
			{
				selectedKey = kvp.Key;
			}
		}

		SelectedKey = selectedKey;
		base.EndStory();
	}

	private static string getTouchPositionId(QuestEvent.EventTouchPosition position)
	{
		// Ids are the enum's integer value as decimal text, so a member with value 3 becomes "3".
		return ((int)position).ToString();
	}
}
