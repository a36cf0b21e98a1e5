/*
 * Plays one battle turn as a stack of SpriteStudio animations, then hands control back through a
 * completion callback. Initialize must run first: it stores the animation asset and creates four
 * SsMotionView layers around this view. DoTurn then plays the main turn animation and registers a
 * map of actions keyed by animation names, so the animation drives the score labels, the type
 * reveals and the skill cutscenes. The last step is PlayTurnResult, reached when that animation
 * ends or when the player taps to skip. PlayDrefesSkills pauses the main animation and resumes it
 * once each skill cutscene has finished.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

public class BattleTurnView : PlainView
{
	/// <summary>
	/// Score labels; DoTurn resets them to "0" and keeps them hidden until the animation reaches
	/// the ShowTotalScore key.
	/// </summary>
	[SerializeField]
	UILabel pointLabel;
	[SerializeField]
	UILabel rivalPointLabel;
	/// <summary>
	/// Full-screen tap catcher: during a turn it skips to the result, and during the result it
	/// resumes a paused animation.
	/// </summary>
	[SerializeField]
	UIEventListener tapEventListener;

	public static GameObject Prefab
	{
		get
		{
			return Resources.Load<GameObject>("Prefabs/Battle/BattleTurnView");
		}
	}

	private float whiteOutDelay = 0f;
	private float firstIdolTypeDelay = 2.8f;
	private float turnIdolTypeInterval = 1.7f;

	/// <summary>
	/// Both cards are kept because PlayTurnResult needs their textures after DoTurn has returned.
	/// </summary>
	private UserCard userCard;
	private UserCard rivalUserCard;
	private Dictionary<string, Asset> assetDictionary;

	/// <summary>
	/// Root names passed to battleAnimationAsset.GetRootPrefab to pick each animation.
	/// </summary>
	public class PartsRootNames
	{
		public static readonly string Scene3Animation = "scene_03";
		public static readonly string Scene3TurnNumberAnimation = "misc-turn_s3_txt";
		public static readonly string Scene3TurnTypeAnimation = "misc-turn_s3_attr";
		public static readonly string VocalTurnTypeAnimation = "misc-turnType_vo";
		public static readonly string DanceTurnTypeAnimation = "misc-turnType_da";
		public static readonly string PerfTurnTypeAnimation = "misc-turnType_pf";
		public static readonly string TurnWinAnimation = "scene_03_win";
		public static readonly string TurnLoseAnimation = "scene_03_lose";
		public static readonly string Scene3WhiteInAnimation = "misc-whiteFade_s3_01";
		public static readonly string Scene3WhiteOutAnimation = "misc-whiteFade_s3_02";
		public static readonly string UserSkillAnimation = "scene_03_userSkill";
		public static readonly string RivalSkillAnimation = "scene_03_enemySkill";
	}

	/// <summary>
	/// Keys of the action maps passed to SetCallBack; each key names an action the playing
	/// animation triggers.
	/// </summary>
	public class AnimationKey
	{
		public static readonly string ShowTotalScore = "show_total_score";
		public static readonly string UpdateTotalScore1 = "update_total_score1";
		public static readonly string UpdateTotalScore2 = "update_total_score2";
		public static readonly string UpdateTotalScore3 = "update_total_score3";
		public static readonly string PlayTurnTypes = "play_turn_types";
		public static readonly string PlayWhiteOut = "play_whiteout";
		public static readonly string PlayTurnType1 = "play_turn_type1";
		public static readonly string PlayTurnType2 = "play_turn_type2";
		public static readonly string PlayTurnType3 = "play_turn_type3";
		public static readonly string PlayDrefesSkills1 = "play_drefesskills1";
		public static readonly string PlayDrefesSkills2 = "play_drefesskills2";
		public static readonly string PlayDrefesSkills3 = "play_drefesskills3";
		public static readonly string AppearSkillName = "appear_skill_name";
		public static readonly string DisappearSkillName = "disappear_skill_name";
		public static readonly string PauseAnimation = "pause_animation";
		public static readonly string HideTotalScore = "hide_total_score";
	}

	/// <summary>
	/// Names looked up in the skill animation's name-to-object map, to which the skill name and
	/// description follow.
	/// </summary>
	public class ObjectNames
	{
		public static readonly string SkillName = "skill_name";
		public static readonly string SkillDescription = "skill_description";
	}

	/// <summary>
	/// Texture slots in the animations that get the player's card and the rival's card.
	/// </summary>
	public class TextureNames
	{
		public static readonly string Attacker = "replace-attacker";
		public static readonly string Enemy = "replace-enemy";
	}

	/// <summary>
	/// Host of the main turn animation and the win/lose animation, one depth below this view so the
	/// labels stay on top of it.
	/// </summary>
	private SsMotionView ssMotionView;
	private SsMotionView turnTypeMotionView;
	private SsMotionView turnNumberMotionView;
	/// <summary>
	/// Topmost layer, which holds the white-out and the skill cutscenes.
	/// </summary>
	private SsMotionView coverMotionView;

	/// <summary>
	/// Set by PlayDrefesSkill for the cutscene in progress, so a tap can close it.
	/// </summary>
	BattleDrefesSkillView drefesSkillView;
	GameObject drefesSkillAnimationObject;

	GameObject scene3AnimationObject;
	SsAnimationAsset battleAnimationAsset;

	public void Initialize (SsAnimationAsset battleAnimationAsset, Dictionary<string, Asset> assetDictionary)
	{
		// The dictionary is kept so PlayTurnResult and PlayDrefesSkill can texture their
		// animations later.
		this.assetDictionary = assetDictionary;
		tapEventListener.gameObject.SetActive (false);
		this.battleAnimationAsset = battleAnimationAsset;

		// Closes views left from an earlier call before new ones are created.
		CloseMotionViews ();

		// Depths relative to this view: -1 for the main animation, then +1 type, +2 turn number
		// and +3 cover, so later layers draw over earlier ones.
		ssMotionView = ParentController ().AddView<SsMotionView> (SsMotionView.Prefab, Layer.LayerDepth-1);
		turnTypeMotionView = ParentController ().AddView<SsMotionView> (SsMotionView.Prefab, Layer.LayerDepth+1);
		turnNumberMotionView = ParentController ().AddView<SsMotionView> (SsMotionView.Prefab, Layer.LayerDepth+2);
		coverMotionView = ParentController ().AddView<SsMotionView> (SsMotionView.Prefab, Layer.LayerDepth+3);
	}

	public void DoTurn (UserCard userCard, UserCard rivalUserCard, Dictionary<string, Asset> assetDictionary, BattleTurnResult turnResult, Action completion)
	{
		this.userCard = userCard;
		this.rivalUserCard = rivalUserCard;
		pointLabel.text = "0";
		rivalPointLabel.text = "0";
		pointLabel.gameObject.SetActive (false);
		rivalPointLabel.gameObject.SetActive (false);

		// Running totals that the UpdateTotalScore actions capture and add to.
		int point = 0;
		int rivalPoint = 0;

		GameObject turnTypeAnimationObject = null;
		GameObject turnNumberAnimationObject = null;

		Script_SpriteStudio_Root scene3AnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene3Animation);
		// When the main animation finishes on its own, this callback moves on to the result.
		scene3AnimationObject = ssMotionView.PlayOnce (scene3AnimationPrefab, Vector3.zero, true, (g1) => {
			this.PlayTurnResult(turnResult, completion);
		});

		// テクスチャ設定
		var script3 = scene3AnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
		script3.SetMaterialTexture(TextureNames.Attacker, assetDictionary, userCard.TransparentFullAssetCode);
		script3.SetMaterialTexture(TextureNames.Enemy, assetDictionary, rivalUserCard.TransparentFullAssetCode);
		// The three types in reveal order, with the bonus type always last; the actions below
		// index them 0 to 2.
		List<IdolType> idolTypes = SelectTurnTypes (turnResult.BonusIdolType);

		Dictionary<string,Action> map = new Dictionary<string,Action>
		{
			{ 
				AnimationKey.ShowTotalScore,
				() => {
					pointLabel.gameObject.SetActive(true);
					rivalPointLabel.gameObject.SetActive(true);
				}
			},
			{
				AnimationKey.PlayTurnType1,
				() => {
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
					turnTypeMotionView.PlayOnce(GetTurnTypeAnimationPrefab(idolTypes[0]), Vector3.zero, true, (_) => {
						CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Burst);
					});
				}
			},
			{
				AnimationKey.PlayTurnType2,
				() => {
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
					turnTypeMotionView.PlayOnce(GetTurnTypeAnimationPrefab(idolTypes[1]), Vector3.zero, true, (_) => {
						CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Burst);
					});
				}
			},
			{
				AnimationKey.PlayTurnType3,
				() => {
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Bubble);
					turnTypeMotionView.PlayOnce(GetTurnTypeAnimationPrefab(idolTypes[2]), Vector3.zero, true, (_) => {
						CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Burst);
					});
				}
			},
			{
				AnimationKey.UpdateTotalScore1,
				() => {
					// Adds the first revealed type's points; for example 120 here and 80 in the
					// next step show 120 and then 200.
					point += turnResult.PointMap[idolTypes[0]];
					rivalPoint += turnResult.RivalPointMap[idolTypes[0]];
					pointLabel.text = TextUtil.NumberFormat(point);
					rivalPointLabel.text = TextUtil.NumberFormat(rivalPoint);
				}
			},
			{
				AnimationKey.UpdateTotalScore2,
				() => {
					point += turnResult.PointMap[idolTypes[1]];
					rivalPoint += turnResult.RivalPointMap[idolTypes[1]];
					pointLabel.text = TextUtil.NumberFormat(point);
					rivalPointLabel.text = TextUtil.NumberFormat(rivalPoint);
				}
			},
			{
				AnimationKey.UpdateTotalScore3,
				() => {
					point += turnResult.PointMap[idolTypes[2]];
					rivalPoint += turnResult.RivalPointMap[idolTypes[2]];
					pointLabel.text = TextUtil.NumberFormat(point);
					rivalPointLabel.text = TextUtil.NumberFormat(rivalPoint);
				}
			},
			{
				AnimationKey.PlayTurnTypes,
				() => {
					Script_SpriteStudio_Root turnTypeAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene3TurnTypeAnimation);
					Script_SpriteStudio_Root turnNumberAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene3TurnNumberAnimation);

					// References are kept so the white-out or a tap can destroy these overlays.
					turnTypeAnimationObject = turnTypeMotionView.PlayOnce(turnTypeAnimationPrefab, GetTurnTypeAnimationName(turnResult.BonusIdolType), Vector3.zero, false, (_) => {});

					turnNumberAnimationObject = turnNumberMotionView.PlayOnce(turnNumberAnimationPrefab, GetTurnNumberAnimationName(turnResult.TurnCount), Vector3.zero, false, (_) => {});
				}
			},
			{
				AnimationKey.PlayDrefesSkills1,
				() => {
					PlayDrefesSkills(userCard, rivalUserCard, idolTypes[0]);
				}
			},
			{
				AnimationKey.PlayDrefesSkills2,
				() => {
					PlayDrefesSkills(userCard, rivalUserCard, idolTypes[1]);
				}
			},
			{
				AnimationKey.PlayDrefesSkills3,
				() => {
					PlayDrefesSkills(userCard, rivalUserCard, idolTypes[2]);
				}
			},

			{
				AnimationKey.PlayWhiteOut,
				() => {
					// The white-out plays on the top layer; the type and number overlays are
					// destroyed here as well.
					Script_SpriteStudio_Root whiteOutAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.Scene3WhiteOutAnimation);
					coverMotionView.PlayOnce(whiteOutAnimationPrefab, Vector3.zero, true, (_) => {});

					// 上に乗っているスコア系は消す
					if (turnTypeAnimationObject != null) {
						GameObject.Destroy(turnTypeAnimationObject);
						turnTypeAnimationObject = null;
					}
					if (turnNumberAnimationObject != null) {
						GameObject.Destroy(turnNumberAnimationObject);
						turnNumberAnimationObject = null;
					}
				}
			}
		};

		scene3AnimationObject.SetCallBack (map);

		tapEventListener.gameObject.SetActive (true);
		// A tap skips the rest of the turn animation: overlays and any skill cutscene are removed
		// first.
		tapEventListener.onClick = (_) => {
			// 上に乗っているスコア系は消す
			if (turnTypeAnimationObject != null) {
				GameObject.Destroy(turnTypeAnimationObject);
				turnTypeAnimationObject = null;
			}
			if (turnNumberAnimationObject != null) {
				GameObject.Destroy(turnNumberAnimationObject);
				turnNumberAnimationObject = null;
			}
			
			if (drefesSkillView != null) {
				GameObject.Destroy(drefesSkillAnimationObject);
				drefesSkillView.Close();
			}

			// The coroutine runs up to its yield at once, so the main animation object is
			// destroyed one frame later, after PlayTurnResult has started.
			StartCoroutine( DestroyScene3AnimationObject() );

			// アニメーションを飛ばして、ターン結果表示手前にシーン遷移
			PlayTurnResult(turnResult, completion);
		};
	}

	/// <summary>
	/// Waits one frame, then destroys the main turn animation, if it is still there, and clears the
	/// field.
	/// </summary>
	private IEnumerator DestroyScene3AnimationObject() {
		yield return null;

		if ( scene3AnimationObject != null ) {
			GameObject.Destroy(scene3AnimationObject);
			scene3AnimationObject = null;
		}
	}

	private void PlayTurnResult(BattleTurnResult turnResult, Action completion)
	{
		// Removes the skip handler so a further tap cannot start a second result.
		tapEventListener.onClick = null;

		// The labels show the final totals only when the asset has the "misc-background-a1" root;
		// otherwise they stay hidden.
		if (battleAnimationAsset.GetRootPrefab("misc-background-a1") == null) {
			UIUtil.TrySetActive (pointLabel, false);
			UIUtil.TrySetActive (rivalPointLabel, false);
		} else {
			UIUtil.TrySetActive (pointLabel, true);
			UIUtil.TrySetActive (rivalPointLabel, true);
			UIUtil.TrySetText (pointLabel, TextUtil.NumberFormat (turnResult.TotalPoint ()));
			UIUtil.TrySetText (rivalPointLabel, TextUtil.NumberFormat (turnResult.TotalRivalPoint ()));
		}
		
		var turnResultPrefab = GetTurnResultAnimationPrefab(turnResult.Win);
		// This completion hides the tap catcher and hands control back to the caller.
		var turnResultObject = ssMotionView.PlayOnce(turnResultPrefab, Vector3.zero, true, (g2) => {
			tapEventListener.gameObject.SetActive(false);
			completion();
		});

		// ターン結果テクスチャ設定
		var script2 = turnResultObject.GetComponentInChildren<Script_SpriteStudio_Root>();
		script2.SetMaterialTexture(TextureNames.Attacker, assetDictionary, userCard.TransparentFullAssetCode);
		script2.SetMaterialTexture(TextureNames.Enemy, assetDictionary, rivalUserCard.TransparentFullAssetCode);

		Dictionary<string,Action> map = new Dictionary<string, Action>
		{
			{ 
				AnimationKey.HideTotalScore,
				() => {
					UIUtil.TrySetActive (pointLabel, false);
					UIUtil.TrySetActive(rivalPointLabel, false);
				}
			},
			{
				AnimationKey.PauseAnimation,
				() => {
					// The result animation waits here until the next tap, which restarts it.
					turnResultObject.Pause();
					tapEventListener.onClick = (_) => {
						turnResultObject.Restart();
					};
				}
			}
		};
		turnResultObject.SetCallBack(map);
	}

	/// <summary>
	/// Returns null for any type other than Dance, Vocal or Perf.
	/// </summary>
	private Script_SpriteStudio_Root GetTurnTypeAnimationPrefab(IdolType idolType)
	{
		switch (idolType) {
		case IdolType.Dance:
			return battleAnimationAsset.GetRootPrefab(PartsRootNames.DanceTurnTypeAnimation);
		case IdolType.Vocal:
			return battleAnimationAsset.GetRootPrefab(PartsRootNames.VocalTurnTypeAnimation);
		case IdolType.Perf:
			return battleAnimationAsset.GetRootPrefab(PartsRootNames.PerfTurnTypeAnimation);
		}

		return null;
	}

	/// <summary>
	/// Removes the bonus type from the three types, swaps the other two with a 50% chance and
	/// appends the bonus type. With Vocal as the bonus, this gives Dance, Perf, Vocal or Perf,
	/// Dance, Vocal.
	/// </summary>
	private List<IdolType> SelectTurnTypes(IdolType bonusIdolType)
	{
		List<IdolType> list = new List<IdolType>(){
			IdolType.Dance,
			IdolType.Vocal,
			IdolType.Perf
		};

		list.Remove (bonusIdolType);

		if (UnityEngine.Random.value < 0.5f) {
			IdolType tmp = list [0];
			list [0] = list [1];
			list [1] = tmp;
		}

		list.Add (bonusIdolType);

		return list;
	}

	private Script_SpriteStudio_Root GetTurnResultAnimationPrefab(bool isWin)
	{
		if (isWin) {
			return battleAnimationAsset.GetRootPrefab(PartsRootNames.TurnWinAnimation);
		} else {
			return battleAnimationAsset.GetRootPrefab(PartsRootNames.TurnLoseAnimation);
		}
	}

	/// <summary>
	/// Picks the named animation inside the shared turn-type prefab; any other type falls back to
	/// "da".
	/// </summary>
	public string GetTurnTypeAnimationName(IdolType idolType)
	{
		switch (idolType) {
		case IdolType.Dance:
			return "da";
		case IdolType.Vocal:
			return "vo";
		case IdolType.Perf:
			return "pf";
		}

		return "da";
	}

	/// <summary>
	/// Turn 2 selects the animation named "2".
	/// </summary>
	public string GetTurnNumberAnimationName(int turnCount)
	{
		return turnCount.ToString ();
	}

	/// <summary>
	/// A side's skill plays only if it exists, belongs to the type being revealed and has Happened.
	/// If both qualify, the player's plays first and the rival's is chained from its completion;
	/// the main animation restarts only after the last one. If neither qualifies, nothing is
	/// paused.
	/// </summary>
	private void PlayDrefesSkills(UserCard userCard, UserCard rivalUserCard, IdolType idolType)
	{
		var enableUserSkill = userCard.DrefesSkill != null && userCard.DrefesSkill.GetIdolType() == idolType && userCard.DrefesSkill.Happened;
		var enableRivalSkill = rivalUserCard.DrefesSkill != null && rivalUserCard.DrefesSkill.GetIdolType() == idolType && rivalUserCard.DrefesSkill.Happened;

		if(enableUserSkill && enableRivalSkill){
			scene3AnimationObject.Pause();
			var userSkillAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.UserSkillAnimation);
			var rivalSkillPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.RivalSkillAnimation);
			PlayDrefesSkill(userSkillAnimationPrefab, userCard, rivalUserCard, userCard.SkillVoiceAssetCode,  userCard.DrefesSkill,() => {
				PlayDrefesSkill(rivalSkillPrefab, userCard, rivalUserCard, rivalUserCard.SkillVoiceAssetCode, rivalUserCard.DrefesSkill, () => {
					scene3AnimationObject.Restart();
				});
			});
		}else if(enableUserSkill){
			scene3AnimationObject.Pause();
			var userSkillAnimationPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.UserSkillAnimation);
			PlayDrefesSkill(userSkillAnimationPrefab, userCard, rivalUserCard, userCard.SkillVoiceAssetCode, userCard.DrefesSkill, () => {
				scene3AnimationObject.Restart();
			});
		}else if(enableRivalSkill){
			scene3AnimationObject.Pause();
			var rivalSkillPrefab = battleAnimationAsset.GetRootPrefab(PartsRootNames.RivalSkillAnimation);
			PlayDrefesSkill(rivalSkillPrefab, userCard, rivalUserCard, rivalUserCard.SkillVoiceAssetCode, rivalUserCard.DrefesSkill, () => {
				scene3AnimationObject.Restart();
			});
		}
	}

	/// <summary>
	/// Plays one skill cutscene on the cover layer over a BattleDrefesSkillView backdrop; when the
	/// cutscene finishes, the backdrop closes and completion runs.
	/// </summary>
	private void PlayDrefesSkill(Script_SpriteStudio_Root animationPrefab, UserCard userCard, UserCard rivalUserCard, string voiceAssetCode, DrefesSkill drefesSkill, Action completion)
	{
		CommonAudioPlayer.PlaySE (CommonAudioPlayer.SEType.Skill2);
		Service<AudioPlayService>.SharedInstance.PlayOnce (voiceAssetCode, voiceAssetCode, AudioPlayService.AudioLayerType.Voice, false);

		// スキル発動演出バックグラウンド初期化
		drefesSkillView = ParentController ().AddView<BattleDrefesSkillView> (BattleDrefesSkillView.Prefab, LayerDefine.LayerDepth.ModalLayerL1);
		// スキル発動アニメーションを動かす
		drefesSkillAnimationObject = coverMotionView.PlayOnce (animationPrefab, Vector3.zero, true, (_go1) => {
			// スキル発動演出バックグラウンドを消す
			drefesSkillView.Close ();
			completion.Invoke ();
		});

		// テクスチャをセットする
		var script = drefesSkillAnimationObject.GetComponentInChildren<Script_SpriteStudio_Root>();
		script.SetMaterialTexture(TextureNames.Attacker, assetDictionary, userCard.TransparentFullAssetCode);
		script.SetMaterialTexture(TextureNames.Enemy, assetDictionary, rivalUserCard.TransparentFullAssetCode);

		// スキル詳細アニメーションオブジェクト取得
		var objectMap = drefesSkillAnimationObject.GetNameObjectMap();

		// スキル詳細情報、スキル詳細アニメーションオブジェクトと同様のTransformにする
		drefesSkillView.Initialize(drefesSkill);
		// Name and description start hidden and appear only when the animation reaches
		// AppearSkillName.
		drefesSkillView.Name.SetActive (false);
		drefesSkillView.Description.SetActive (false);

		// スキル説明オブジェクトと連動させる
		drefesSkillView.Name.AddComponent<TransformBinder>().Bind(objectMap[ObjectNames.SkillName]);
		drefesSkillView.Description.AddComponent<TransformBinder>().Bind(objectMap[ObjectNames.SkillDescription]);


		// アニメーションオブジェクトを動かす
		var skillNameAnimationMap = new Dictionary<string, Action>
		{
			{
				AnimationKey.AppearSkillName,
				() => {
					// The null checks let these actions run safely if the view field has been
					// cleared.
					if (drefesSkillView != null) {
						drefesSkillView.Name.SetActive(true);
						drefesSkillView.Description.SetActive(true);
					}
				}
			},
			{
				AnimationKey.DisappearSkillName,
				() => {
					if (drefesSkillView != null) {
						drefesSkillView.Name.SetActive(false);
						drefesSkillView.Description.SetActive(false);
					}
				}
			},
		};
		
		drefesSkillAnimationObject.SetCallBack(skillNameAnimationMap);
	}

	protected override void close ()
	{
		// 非アクティブ時にコールバックが登録解除されていないためSsMotionViewクラスを破棄する
		CloseMotionViews ();
	}

	/// <summary>
	/// Each view is closed only if it exists, so this works before Initialize and when called
	/// twice.
	/// </summary>
	private void CloseMotionViews() {
		if (ssMotionView != null) {
			ssMotionView.Close ();
		}
		if (turnTypeMotionView != null) {
			turnTypeMotionView.Close ();
		}
		if (turnNumberMotionView != null) {
			turnNumberMotionView.Close ();
		}
		if (drefesSkillView != null) {
			drefesSkillView.Close ();
		}
		if (coverMotionView != null) {
			coverMotionView.Close ();
		}
	}
}
