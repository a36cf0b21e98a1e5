/*
 * Parses a shooting game's detail reply. It holds the game, its stages indexed by id, the player's
 * state for that game, and a flag that forces play to move on to the next stage.
 */
using System.Collections.Generic;
using GameKit;

public class ShootingGameDetailResponse : ServerResponse {
	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.ShootingGame = dictionary.ConvertToEntity<ShootingGame>(ValueKey.ShootingGame);

		var shootingGameStageList = dictionary.ConvertToEntityList<ShootingGameStage>(ValueKey.ShootingGameStages);
		this.ShootingGameStageMap = new Dictionary<int, ShootingGameStage>();
		// The stage list is iterated without a null check, so the reply must carry it. Stage ids
		// must be unique, since Dictionary.Add throws ArgumentException on a repeated key.
		foreach (var shootingGameStage in shootingGameStageList) {
			this.ShootingGameStageMap.Add(shootingGameStage.Id, shootingGameStage);
		}

		this.ShootingGameUser = dictionary.ConvertToEntity<ShootingGameUser>(ValueKey.ShootingGameUser);

		this.ForcePlayNextStage = dictionary.Value<bool>(ValueKey.ForcePlayNextStage);
	}

	public ShootingGame ShootingGame { get; private set; }

	public Dictionary<int, ShootingGameStage> ShootingGameStageMap { get; private set; }

	public ShootingGameUser ShootingGameUser { get; private set; }

	public bool ForcePlayNextStage { get; private set; }

	private class ValueKey {
		public static readonly string ShootingGame = "shooting_game";
		public static readonly string ShootingGameStages = "shooting_game_stages";
		public static readonly string ShootingGameUser = "shooting_game_user";
		public static readonly string ForcePlayNextStage = "force_play_next_stage";
	}
}
