/*
 * Holds one user's progress in a revival event. AfterInitialize first reads the challenge-period
 * fields from the dictionary under the ValueKey names. It then derives two counts by tallying the
 * true entries in the inherited achievement-status map and the inherited received-point-bonus map.
 * The counts are plain settable properties, computed only during initialization.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GameKit;

/**
 * revival_event_usersテーブルから、ユーザーごとのイベント情報を取得するためのクラス
 */
public class RevivalEventUser : RevivalEventUserBase {
	//---------------------------------------------------
	// property
	//---------------------------------------------------
	
	// 挑戦期限日情報
	public RevivalEventChallengeDaysInfo ChallengeDaysInfo { get; set; }
	
	// 現在時刻が挑戦期間内であるか
	public bool IsNowWithinChallengePeriod { get; set; }
	
	// 現在時刻から、挑戦するべき残りの日時
	public List<DateTime> RemainingChallengeDays { get; set; }
	
	// 現在時刻が、後半戦か（挑戦期間が前半戦後半戦に分かれているイベントの場合）
	public bool IsInLatterHalf { get; set; }
	
	// 挑戦が終了する日時
	public DateTime ChallengeEndedAt { get; set; }

	// 挑戦が完了しているか
	public bool IsChallengeFinished { get; set; }

	// 達成状況にチェックが入っているならtrueになるような情報を
	// モデルレイヤーから参照できるメンバ変数
	public int AchievementStatusCount { get; set; }
	/// <summary>
	/// Number of received point bonuses whose flag is true, derived in AfterInitialize rather than
	/// read from the dictionary.
	/// </summary>
	public int ReceivedBonusCount { get; set; }

	//---------------------------------------------------
	// override
	//---------------------------------------------------
	
	/**
	 * このオブジェクトの初期化が終わったタイミングで呼ばれる
 	 */
	protected override void AfterInitialize(IDictionary dictionary) {
		this.ChallengeDaysInfo = dictionary.ConvertToEntity<RevivalEventChallengeDaysInfo>(ValueKey.ChallengeDaysInfo);
		this.IsNowWithinChallengePeriod = dictionary.Value<bool>(ValueKey.IsNowWithinChallengePeriod);
		this.RemainingChallengeDays = dictionary.List<DateTime>(ValueKey.RemainingChallengeDays);
		this.IsInLatterHalf = dictionary.Value<bool>(ValueKey.IsInLatterHalf);
		this.ChallengeEndedAt = dictionary.Value<DateTime>(ValueKey.ChallengeEndedAt);
		this.IsChallengeFinished = dictionary.Value<bool>(ValueKey.IsChallengeFinished);

		// The count is reset first so that the tally starts at zero, and a null map leaves it at
		// 0; for example, the map {1:true, 2:false, 3:true} gives 2.
		AchievementStatusCount = 0;
		if (this.AchievementStatusMap != null) {
			foreach (var pair in this.AchievementStatusMap.Map) {
				if(pair.Value) {
					AchievementStatusCount++;
				}
			}
		}
		
		// Same tally for received point bonuses: only entries whose value is true are counted.
		ReceivedBonusCount = 0;
		if (this.ReceivedPointBonusMap != null) {
			foreach (var pair in this.ReceivedPointBonusMap.Map) {
				if(pair.Value) {
					ReceivedBonusCount++;
				}
			}
		}
	}
	
	// valueKey
	protected class ValueKey {
		public static readonly string ChallengeDaysInfo = "challenge_days_info";
		/// <summary>
		/// The trailing question mark is part of the key and must match exactly.
		/// </summary>
		public static readonly string IsNowWithinChallengePeriod = "now_within_challenge_period?";
		public static readonly string RemainingChallengeDays = "remaining_challenge_days";
		public static readonly string IsInLatterHalf = "in_latter_half?";
		public static readonly string ChallengeEndedAt = "challenge_ended_at";
		public static readonly string IsChallengeFinished = "challenge_finished?";
	};
}
