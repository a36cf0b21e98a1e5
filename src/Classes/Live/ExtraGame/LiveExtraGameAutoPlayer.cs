/*
 * Plays the roulette automatically. Each frame while a turn is open, it counts changes of the
 * roulette's current card and calls DoTurn once a random target count is reached. StartAutoPlay
 * supplies the engine and roulette that Update reads. The component removes itself when the engine
 * reports the game finished.
 */
using UnityEngine;

namespace GameKit
{
	public class LiveExtraGameAutoPlayer : MonoBehaviour
	{
		// ゲームエンジン
		private LiveExtraGameEngine liveExtraGameEngine;
		private LiveExtraGameRoulette roulette;

		private bool isAutoPlaying;

		public void StartAutoPlay(LiveExtraGameEngine gameEngine, LiveExtraGameRoulette roulette)
		{
			this.liveExtraGameEngine = gameEngine;
			this.roulette = roulette;
			InitializeCharacterChangedCount();
			isAutoPlaying = true;
		}

		private int charactersCount;
		private int characterChangedCount;
		
		private int targetChangedCount;
		
		private int prevCardId;
		private void InitializeCharacterChangedCount()
		{
			prevCardId = roulette.CurrentCardId;
			characterChangedCount = 0;
			
			// The integer overload of Random.Range excludes the maximum, so the target is 1 to
			// CardsCount; with 5 cards, the turn fires after 1 to 5 card changes.
			targetChangedCount = UnityEngine.Random.Range(1, roulette.CardsCount + 1);
		}

		// ターンが回ってきたらアクション
		void Update()
		{
			// The finish check comes before the auto-play flag check, so the component is
			// destroyed even if auto play was never turned on.
			if (liveExtraGameEngine.IsFinished())
			{
				Destroy(this);
				return;
			}

			if (!isAutoPlaying || !liveExtraGameEngine.IsInTurn())
			{
				return;
			}

			if (characterChangedCount >= targetChangedCount)
			{
				liveExtraGameEngine.DoTurn();
				// A new random target and baseline card are drawn after every turn, so each turn
				// stops at a fresh point.
				InitializeCharacterChangedCount();
			}
			else if (prevCardId != roulette.CurrentCardId)
			{
				prevCardId = roulette.CurrentCardId;
				characterChangedCount += 1;
			}
		}
	}
}
