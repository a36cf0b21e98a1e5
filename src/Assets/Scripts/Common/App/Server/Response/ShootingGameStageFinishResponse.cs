/*
 * Parses the reply sent when a shooting game stage ends. It holds the updated game, stage and
 * player records, whether the high score was beaten, whether the after-story must play, and an
 * animation asset code. Every field is a single value, and nothing is indexed or collected.
 */
using System.Collections.Generic;
using GameKit;

public class ShootingGameStageFinishResponse : ServerResponse {
	protected override void AfterInitialize(System.Collections.IDictionary dictionary) {
		this.ShootingGame = dictionary.ConvertToEntity<ShootingGame>(ValueKey.ShootingGame);
		this.ShootingGameStage = dictionary.ConvertToEntity<ShootingGameStage>(ValueKey.ShootingGameStage);
		this.ShootingGameUser = dictionary.ConvertToEntity<ShootingGameUser>(ValueKey.ShootingGameUser);

		this.BreakHighScore = dictionary.Value<bool>(ValueKey.BreakHighScore);
		this.ForcePlayAfterStory = dictionary.Value<bool>(ValueKey.ForcePlayAfterStory);
		this.AnimationAssetCode = dictionary.Value<string>(ValueKey.AnimationAssetCode);
	}

	public ShootingGame ShootingGame { get; private set; }

	public ShootingGameStage ShootingGameStage { get; private set; }

	public ShootingGameUser ShootingGameUser { get; private set; }

	public bool BreakHighScore { get; private set; }

	public bool ForcePlayAfterStory { get; private set; }

	public string AnimationAssetCode { get; private set; }

	/// <summary>
	/// The game, stage and user keys are the same strings the stage-start reply uses, so both
	/// replies share those field names.
	/// </summary>
	private class ValueKey {
		public static readonly string ShootingGame = "shooting_game";
		public static readonly string ShootingGameStage = "shooting_game_stage";
		public static readonly string ShootingGameUser = "shooting_game_user";

		public static readonly string BreakHighScore = "break_high_score";
		public static readonly string ForcePlayAfterStory = "force_play_after_story";
		public static readonly string AnimationAssetCode = "animation_asset_code";
	}
}
