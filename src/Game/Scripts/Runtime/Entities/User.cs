/*
 * Extends the base user entity with level and exp snapshots, rank, match counts and asset codes,
 * all read in AfterInitialize. It also works out stamina locally from the stored amount, its
 * update time and the shared TimeService clock. AP regains one point every 180 seconds and LP one
 * every 1800 seconds, each capped at its maximum. The recovery-time methods first compute the
 * current value, and return DateTime.MinValue once it has reached the cap.
 */
using System;
using System.Collections;
using GameKit;
using UnityEngine;

public class User : UserBase
{
	private class ValueKey
	{
        public static readonly string NextLevelExp = "next_level_exp";

        public static readonly string BeforeLevel = "before_level";

        public static readonly string BeforeExp = "before_exp";

        public static readonly string BeforeMaxAP = "before_max_ap";

        public static readonly string BeforeNextLevelExp = "before_next_level_exp";

        public static readonly string UnlockedStory = "unlocked_story";

        public static readonly string MaxCardsCount = "max_cards_count";

        public static readonly string IsHalfRookieMissionReceived = "half_of_rookie_mission_bonus_received";

        public static readonly string FeverPoint = "fever_point";
        
        public static readonly string RankTypeId = "rank_type_id";

        public static readonly string UnitPoint = "unit_point";

        public static readonly string WinCount = "win_count";

        public static readonly string LoseCount = "lose_count";

		public static readonly string RoomCharacterUnitIconAssetCode = "room_character_unit_icon_asset_code";

		public static readonly string AssetCodeMap = "asset_code_map";

		public static readonly string CardIcon = "card_icon";
	}

	/// <summary>
	/// Set only in AfterInitialize; CardIconAssetCode dereferences it, so that property needs
	/// initialization first.
	/// </summary>
	private AssetCodeMap assetCodeMap;

    public int NextLevelExp { get; set; }
    
    public int BeforeLevel { get; set; }

    public int BeforeExp { get; set; }

    public int BeforeMaxAP { get; set; }
    
    public int BeforeNextLevelExp { get; set; }

    public Story UnlockedStory { get; set; }

	public string RoomCharacterUnitIconAssetCode { get; set; }

    public int RankTypeId { get; set; }

    public int UnitPoint { get; set; }

    public int WinCount { get; set; }

    public int LoseCount { get; set; }

    public int MaxCardsCount { get; set; }
    
    public bool IsHalfRookieMissionReceived { get; set; }

	/// <summary>
	/// True only when GameStatusId is exactly -1.
	/// </summary>
	public bool IsFinishTutorial => -1 == GameStatusId;

	/// <summary>
	/// If Ap is already at or above MaxAp, it is returned unchanged, even when it exceeds the cap.
	/// Otherwise whole elapsed seconds since ApUpdatedAt are clamped at 0, so a clock behind the
	/// update time adds nothing. They are then divided by 180 with integer division. Example: Ap
	/// 10, MaxAp 50, 1000 s elapsed gives 1000/180 = 5, so the result is 15.
	/// </summary>
	public int ComputeCurrentAp()
	{
		if (Ap >= MaxAp)
		{
			return Ap;
		}
		int num = Mathf.Max((int)((GameKit.Service<TimeService>.SharedInstance.CurrentTime - ApUpdatedAt).TotalSeconds), 0);
		return Mathf.Min(Ap + num / 180, MaxAp);
	}

	public DateTime ComputeApNextRecoveryAt()
	{
		int num = ComputeCurrentAp();
		if (num >= MaxAp)
		{
			return DateTime.MinValue;
		}
		// Point num+1 arrives (num+1-Ap)*180 seconds after ApUpdatedAt. Example: Ap 10 and current
		// 15 give 6*180 = 1080 s after the update time.
		int num2 = Mathf.Max(0, (num + 1 - Ap) * 180);
		return ApUpdatedAt + TimeSpan.FromSeconds(num2);
	}

	public DateTime ComputeApMaxRecoveryAt()
	{
		int num = ComputeCurrentAp();
		if (num >= MaxAp)
		{
			return DateTime.MinValue;
		}
		// Measured from the stored Ap, not the current value. Example: Ap 10, MaxAp 50 gives
		// 40*180 = 7200 s after ApUpdatedAt.
		int num2 = (MaxAp - Ap) * 180;
		return ApUpdatedAt + TimeSpan.FromSeconds(num2);
	}

	/// <summary>
	/// Same scheme as ComputeCurrentAp at 1800 s per point. Example: Lp 2, MaxLp 5, 4000 s elapsed
	/// gives 4000/1800 = 2, so 4.
	/// </summary>
	public int ComputeCurrentLp()
	{
		if (Lp >= MaxLp)
		{
			return Lp;
		}
		int num = Mathf.Max((int)((GameKit.Service<TimeService>.SharedInstance.CurrentTime - LpUpdatedAt).TotalSeconds), 0);
		return Mathf.Min(Lp + num / 1800, MaxLp);
	}
	
	public DateTime ComputeLpNextRecoveryAt()
	{
		int num = ComputeCurrentLp();
		if (num >= MaxLp)
		{
			return DateTime.MinValue;
		}
		// Example: Lp 2 and current 4 give 3*1800 = 5400 s after LpUpdatedAt.
		int num2 = Mathf.Max(0, (num + 1 - Lp) * 1800);
		return LpUpdatedAt + TimeSpan.FromSeconds(num2);
	}

	public DateTime ComputeLpMaxRecoveryAt()
	{
		int num = ComputeCurrentLp();
		if (num >= MaxLp)
		{
			return DateTime.MinValue;
		}
		// Example: Lp 2, MaxLp 5 gives 3*1800 = 5400 s after LpUpdatedAt.
		int num2 = (MaxLp - Lp) * 1800;
		return LpUpdatedAt + TimeSpan.FromSeconds(num2);
	}

	/// <summary>
	/// Looks up the "card_icon" entry of the map read from "asset_code_map".
	/// </summary>
	public string CardIconAssetCode => assetCodeMap.AssetCode(ValueKey.CardIcon);

    /// <summary>
    /// Runs after the base initialization. UnlockedStory and assetCodeMap are converted into nested
    /// entities; the rest are plain values.
    /// </summary>
    protected override void AfterInitialize(IDictionary dictionary)
	{
		NextLevelExp = dictionary.Value<int>(ValueKey.NextLevelExp);
        BeforeLevel = dictionary.Value<int>(ValueKey.BeforeLevel);
        BeforeExp = dictionary.Value<int>(ValueKey.BeforeExp);
        BeforeMaxAP = dictionary.Value<int>(ValueKey.BeforeMaxAP);
        BeforeNextLevelExp = dictionary.Value<int>(ValueKey.BeforeNextLevelExp);
		UnlockedStory = dictionary.ConvertToEntity<Story>(ValueKey.UnlockedStory);
		RoomCharacterUnitIconAssetCode = dictionary.Value<string>(ValueKey.RoomCharacterUnitIconAssetCode);
        RankTypeId = dictionary.Value<int>(ValueKey.RankTypeId);
        UnitPoint = dictionary.Value<int>(ValueKey.UnitPoint);
        WinCount = dictionary.Value<int>(ValueKey.WinCount);
        LoseCount = dictionary.Value<int>(ValueKey.LoseCount);
		MaxCardsCount = dictionary.Value<int>(ValueKey.MaxCardsCount);
		IsHalfRookieMissionReceived = dictionary.Value<bool>(ValueKey.IsHalfRookieMissionReceived);
		assetCodeMap = dictionary.ConvertToEntity<AssetCodeMap>(ValueKey.AssetCodeMap);
	}
}
