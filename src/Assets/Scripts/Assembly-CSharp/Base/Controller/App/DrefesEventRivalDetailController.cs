/*
 * Runs the confirmation screen shown before a battle with one chosen rival. It takes the rivals
 * response and the rival user from the transition parameters and does not request them itself.
 * onWillAppear adds a mini character view and lazily loads the rival leader's mini character. It
 * readies both leaders under fixed keys and reports completion only once that has finished.
 * onAppear binds both units and the grade, places and animates the two leaders, and sets the
 * footer and free-battle text. The battle button either offers LP recovery items or switches to
 * the battle execution controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// ドレフェスライバル挑戦画面コントローラ
/// </summary>
public class DrefesEventRivalDetailController : AppPrefabController
{
    /// <summary>
    /// プレハブディレクトリパス
    /// </summary>
	public static string PrefabDirPath { get { return "Prefabs/DrefesEvent"; } }
	/// <summary>
    /// プレハブ名
    /// </summary>
	public static string PrefabName { get { return "DrefesEventRivalDetailController"; } }
	/// <summary>
    /// パラメータキー
    /// </summary>
	public class ParameterKey
	{
		public static readonly string DrefesEventRivalsResponse = "DrefesEventRivalsResponse";
		/// <summary>
		/// Both keys are read without a presence check, so the caller must supply them.
		/// </summary>
		public static readonly string RivalDrefesEventUser = "RivalDrefesEventUser";
	}

	/// <summary>
    /// キャラクター表示時のポジション差分
    /// </summary>
	static readonly Vector3 characterPositionDiff = new Vector3(0.0f, 60.0f, 0.0f);
	/// <summary>
    /// キャラクター表示時のスケール
    /// </summary>
	static readonly Vector3 characterScale = new Vector3(0.65f, 0.65f, 1.0f);
	/// <summary>
    /// キャラクター別キー：自分のリーダー
    /// </summary>
	static readonly string myUnitLeaderCardKey = "MyLeader";
	/// <summary>
    /// キャラクター別キー：対戦相手のリーダー
    /// </summary>
	static readonly string rivalUnitLeaderCardKey = "RivalLeader";

	/// <summary>
    /// 使用BGMアセットコード
    /// </summary>
	protected override string BGMAssetCode
	{ 
		// Uses the same BGM asset code as the rivals screen.
		get { return PreloadAssetCodes.BGMDrefes; }
	}

	/// <summary>
    /// 自分のユニット情報表示用ビューモデル
    /// </summary>
	[SerializeField] private UnitViewModel myUnitViewModel = null;
	/// <summary>
    /// 対戦相手のユニット情報表示用ビューモデル
    /// </summary>
	[SerializeField] private UnitViewModel rivalUnitViewModel = null;
	/// <summary>
    /// ドレフェスリーグ等級情報表示用ビューモデル
    /// </summary>
	[SerializeField] private DrefesEventGradeViewModel drefesEventGradeViewModel = null;
	/// <summary>
    /// バトル実行ボタン
    /// </summary>
	[SerializeField] private UIButton battleButton = null;

	/// <summary>
	/// Its text is chosen in onAppear, depending on whether free battles remain.
	/// </summary>
	[SerializeField] private UILabel useLpMessage= null;

	/// <summary>
	/// Shown with the remaining count only while free battles remain, and hidden otherwise.
	/// </summary>
	[SerializeField] private DrefesFreeBattleCountView freeBattleCountView= null;

	/// <summary>
	/// The same response object that the rivals screen passed in.
	/// </summary>
	private DrefesEventRivalsResponse response { get; set; }

	/// <summary>
    /// 対戦相手のどれふぇすユーザ
    /// </summary>
	private DrefesEventUser rivalDrefesEventUser { get; set; }

	/// <summary>
    /// キャラクター表示View
    /// </summary>
	private MiniCharacterView characterView { get; set; }

	/// <summary>
    /// 画面アニメーションアセット生成
    /// </summary>
	private SsAnimationAsset liveSpeakerAnimationAsset { get; set; }

	/// <summary>
    /// 主に表示アニメーションが始まる前に呼ばれます
    /// </summary>
	/// <param name="controllerParameter">Controller parameter.</param>
	/// <param name="completion">Completion.</param>
	public override void onWillAppear(GameKit.ControllerParameter controllerParameter, Action<GameKit.IControllerTransitionStatus> completion)
	{
		this.response = controllerParameter.GetValue<DrefesEventRivalsResponse>(ParameterKey.DrefesEventRivalsResponse);
		this.rivalDrefesEventUser = controllerParameter.GetValue<DrefesEventUser>(ParameterKey.RivalDrefesEventUser);

		// モーションのアセットダウンロードがあった場合、モーションの読み込み
		this.characterView = this.AddView<MiniCharacterView>(MiniCharacterView.Prefab, LayerDefine.LayerDepth.GameLayerL5);

		// Only the rival leader's asset goes through LazyLoad. The own leader's asset is taken
		// from the dictionary as it is.
		Asset rivalMiniCharacterAsset = this.response.AssetDictionary.Asset(this.rivalDrefesEventUser.Unit.LeaderUserCard.MiniCharacterAssetCode);
		rivalMiniCharacterAsset.LazyLoad(() =>
		{
			var modelAssetDictionary = new Dictionary<string, Asset>();
			// These keys are the names that Show and PlayLoop later use to address each leader.
			modelAssetDictionary.Add(myUnitLeaderCardKey, this.response.AssetDictionary[this.response.Unit.LeaderUserCard.MiniCharacterAssetCode]);
			modelAssetDictionary.Add(rivalUnitLeaderCardKey, rivalMiniCharacterAsset);
			// The transition completes only after the motion manager has readied both models.
			this.characterView.SsMotionManager.Ready(modelAssetDictionary, () => completion(GameKit.ControllerTransitionStatus.Completed));
		});

	}

	/// <summary>
    /// 表示アニメーションが完了した時呼び出されます。
    /// </summary>
	public override void onAppear()
	{
		this.myUnitViewModel.BindEntityToView(this.response.AssetDictionary, this.response.Unit);
		this.rivalUnitViewModel.BindEntityToView(this.response.AssetDictionary, this.rivalDrefesEventUser.Unit);
		this.drefesEventGradeViewModel.BindEntityToView(this.response.AssetDictionary,this.response.DrefesEventUser.DrefesEventGrade);

		//自分と相手のリーダーを表示
		this.characterView.SsMotionManager.Show(DrefesEventRivalDetailController.myUnitLeaderCardKey, this.myUnitViewModel.transform.localPosition + DrefesEventRivalDetailController.characterPositionDiff, DrefesEventRivalDetailController.characterScale);
		// Each leader sits at its unit view's local position raised by 60 and scaled to 0.65. For
		// example, a unit view at (-200, -100, 0) puts its leader at (-200, -40, 0).
		this.characterView.SsMotionManager.Show(DrefesEventRivalDetailController.rivalUnitLeaderCardKey, this.rivalUnitViewModel.transform.localPosition + DrefesEventRivalDetailController.characterPositionDiff, DrefesEventRivalDetailController.characterScale);
		// Both leaders loop the Wait motion.
		this.characterView.PlayLoop(DrefesEventRivalDetailController.myUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);
		this.characterView.PlayLoop(DrefesEventRivalDetailController.rivalUnitLeaderCardKey, MiniCharacterView.MotionType.Wait, 1, 0);

		// 画面アニメーションアセット生成
		this.liveSpeakerAnimationAsset = new SsAnimationAsset();
		this.liveSpeakerAnimationAsset.Initialize(SsAnimationAsset.AnimationPathes.LiveSpeaker);

		// Added with the speaker animation created just above it.
		var footerView = this.AddView<LiveFooterView>(LiveFooterView.Prefab, LayerDefine.LayerDepth.UILayerL9);
		footerView.Initialize(this.liveSpeakerAnimationAsset, true);

		// The footer confirmation message is formatted with the rival's name.
		GameKit.UIUtil.TrySetText(footerView.MessageLabel, string.Format(AppLocalization.Dictionary.DrefesConfirmMessageFormat, this.rivalDrefesEventUser.Name));

		// For example, with 3 free battles left the counter shows 3 and the free-battle message
		// appears. With 0 left, the counter is hidden and the LP-use message appears.
		if(this.response.RemainingFreeBattleCount > 0)
		{
			GameKit.UIUtil.TrySetActive(this.freeBattleCountView, true);
			this.freeBattleCountView.Initialize(this.response.RemainingFreeBattleCount);
			GameKit.UIUtil.TrySetText(this.useLpMessage, AppLocalization.Dictionary.DrefesLeagueRivalDetailFreeLpMessage);
		}
		else
		{
			GameKit.UIUtil.TrySetActive(this.freeBattleCountView, false);
			GameKit.UIUtil.TrySetText(this.useLpMessage, AppLocalization.Dictionary.DrefesLeagueRivalDetailUseLpMessage);
		}
	}

	/// <summary>
    /// バトル実行ボタン押下
    /// </summary>
	public void OnClickBattleExecuteButton()
	{
		// LPを確認し、0の場合はLP回復アイテムダイアログの表示
		if (this.response.RemainingFreeBattleCount == 0 && GameKit.Service<UserService>.SharedInstance.User != null && GameKit.Service<UserService>.SharedInstance.User.ComputeCurrentLp() < 1)
		{
			// This branch runs only when no free battles remain, a user is loaded and current LP
			// is below 1. With any free battle left, or with no loaded user, the battle branch
			// below runs.
			var request = new ItemListRequest();
			this.CommunicateServer(
				request,
				(_response) => 
				{
					CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Alert);
					var modalView = this.PresentModalView<ItemDialogView>(ItemDialogView.Prefab);

					// The item list is filtered to LP recovery items for the dialog.
					modalView.Initialize((_response as ItemListResponse).UserItems, Item.RecoverType.Lp);
					modalView.Title.text = AppLocalization.Dictionary.LPRecoverConfirmTitleBeforeLive;
				}
			);
		}
		else // バトル実行 
		{
			CommonAudioPlayer.PlaySE(CommonAudioPlayer.SEType.Confirm);

			var leaderUserCard = this.response.Unit.LeaderUserCard;
			// The leader's voice plays only if the unit has a leader card.
			if (leaderUserCard != null) GameKit.Service<AudioPlayService>.SharedInstance.PlayOnce(this.name, leaderUserCard.LiveStartVoiceAssetCode, AudioPlayService.AudioLayerType.Voice);
			// The battle screen receives the event id and the rival's user id.
			AppApplication.SwitchController<DrefesEventBattleExecuteController>(
				new GameKit.ControllerParameter() 
				{
					{DrefesEventBattleExecuteController.ParameterKey.DrefesEventId, this.response.DrefesEvent.Id},
					{DrefesEventBattleExecuteController.ParameterKey.RivalUserId, this.rivalDrefesEventUser.UserId},
				},
				true
			);
		}
	}
}
