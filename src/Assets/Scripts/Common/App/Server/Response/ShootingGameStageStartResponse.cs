/*
 * Parses the reply that starts a shooting game stage. It holds the game, stage and player records,
 * id-indexed maps of ships, weapons and items, and the numeric play settings: takeoff count,
 * invincible time, initial score and score per ship count. An animation asset code is also
 * included. The three maps are built the same way in separate blocks, and each always produces a
 * dictionary, even when its list is missing from the reply.
 */
using System.Collections.Generic;
using GameKit;

public class ShootingGameStageStartResponse : ServerResponse {
	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {

		this.ShootingGame = dictionary.ConvertToEntity<ShootingGame>(ValueKey.ShootingGame);
		this.ShootingGameStage = dictionary.ConvertToEntity<ShootingGameStage>(ValueKey.ShootingGameStage);
		this.ShootingGameUser = dictionary.ConvertToEntity<ShootingGameUser>(ValueKey.ShootingGameUser);

		{
			var shootingGameShipList = dictionary.ConvertToEntityList<ShootingGameShip>(ValueKey.ShootingGameShips);
			this.ShootingGameShipMap = new Dictionary<int, ShootingGameShip>();
			if (shootingGameShipList != null) {
				foreach (var shootingGameShip in shootingGameShipList) {
					this.ShootingGameShipMap.Add(shootingGameShip.Id, shootingGameShip);
				}
			}
		}

		{
			// Built the same way as the ship map: a missing list gives an empty map, and a
			// repeated weapon id throws.
			var shootingGameWeaponList = dictionary.ConvertToEntityList<ShootingGameWeapon>(ValueKey.ShootingGameWeapons);
			this.ShootingGameWeaponMap = new Dictionary<int, ShootingGameWeapon>();
			if (shootingGameWeaponList != null) {
				foreach (var shootingGameWeapon in shootingGameWeaponList) {
					this.ShootingGameWeaponMap.Add(shootingGameWeapon.Id, shootingGameWeapon);
				}
			}
		}

		{
			// Built the same way as the ship map: a missing list gives an empty map, and a
			// repeated item id throws.
			var shootingGameItemList = dictionary.ConvertToEntityList<ShootingGameItem>(ValueKey.ShootingGameItems);
			this.ShootingGameItemMap = new Dictionary<int, ShootingGameItem>();
			if (shootingGameItemList != null) {
				foreach (var shootingGameItem in shootingGameItemList) {
					this.ShootingGameItemMap.Add(shootingGameItem.Id, shootingGameItem);
				}
			}
		}

		// These settings are stored exactly as delivered, with no range checks, so a zero or
		// negative value reaches callers unchanged.
		this.TakeoffAvailableCount = dictionary.Value<int>(ValueKey.TakeoffAvailableCount);
		this.InvincibleTime = dictionary.Value<float>(ValueKey.InvincibleTime);
		this.InitialScore = dictionary.Value<int>(ValueKey.InitialScore);
		this.ScorePerShipCount = dictionary.Value<int>(ValueKey.ScorePerShipCount);

		this.AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
	}

	public ShootingGame ShootingGame { get; private set; }

	public ShootingGameStage ShootingGameStage { get; private set; }

	public ShootingGameUser ShootingGameUser { get; private set; }

	/// <summary>
	/// All three maps are non-null once AfterInitialize has run, so lookups need no null guard,
	/// only a key check.
	/// </summary>
	public Dictionary<int, ShootingGameShip> ShootingGameShipMap { get; private set; }

	public Dictionary<int, ShootingGameWeapon> ShootingGameWeaponMap { get; private set; }

	public Dictionary<int, ShootingGameItem> ShootingGameItemMap { get; private set; }

	public int TakeoffAvailableCount { get; private set; }

	public float InvincibleTime { get; private set; }

	public int InitialScore { get; private set; }

	public int ScorePerShipCount { get; private set; }

	public string AnimationAssetCode { get; private set; }

	private class ValueKey {
		public static readonly string ShootingGame = "shooting_game";
		public static readonly string ShootingGameStage = "shooting_game_stage";
		public static readonly string ShootingGameUser = "shooting_game_user";
		public static readonly string ShootingGameShips = "shooting_game_ships";
		public static readonly string ShootingGameWeapons = "shooting_game_weapons";
		public static readonly string ShootingGameItems = "shooting_game_items";
		public static readonly string TakeoffAvailableCount = "takeoff_available_count";
		public static readonly string InvincibleTime = "invincible_time";
		public static readonly string InitialScore = "initial_score";
		public static readonly string ScorePerShipCount = "score_per_ship_count";
		public static readonly string AnimationAssetCode = "animation_asset_code";
	}
}
