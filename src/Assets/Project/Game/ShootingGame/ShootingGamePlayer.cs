/*
 * Holds the player's ship count, score and weapon level. It raises OnChangedValue whenever one of
 * these actually changes, so views can redraw from the passed instance.
 */
using System;

public class ShootingGamePlayer {
	// === Fields ===

	private int shipCount;
	private int score;
	private int weaponLevel;

	// === Constructors ===

	public ShootingGamePlayer(int maxShipCount, int shipCount, int initialScore) {
		this.MaxShipCount = maxShipCount;
		this.shipCount = shipCount;
		score = initialScore;
		AfterChangeValue();
	}

	// === Properties ===

	public ShootingGameShip Ship {
		get;
		set;
	}

	public System.Action<ShootingGamePlayer> OnChangedValue {
		get;
		set;
	}

	public int MaxShipCount {
		get;
		private set;
	}

	public int ShipCount {
		get { 
			return shipCount;
		}
		set {
			// Assigning the same value is ignored, so listeners are not called for no-op writes.
			// WeaponLevel and Score follow the same rule.
			bool changed = !(shipCount == value);
			shipCount = value;

			if (changed) {
				AfterChangeValue();
			}
		}
	}

	public int Score {
		get { 
			return score;
		}
		set {
			bool changed = !(score == value);
			score = value;

			if (changed) {
				AfterChangeValue();
			}
		}
	}

	public int WeaponLevel {
		get { 
			return weaponLevel;
		}
		set {
			bool changed = !(weaponLevel == value);
			weaponLevel = value;

			if (changed) {
				AfterChangeValue();
			}
		}
	}
	// === Methods ===

	private void AfterChangeValue() {
		// Listeners receive the whole player instance, not just the field that changed.
		if (OnChangedValue != null) {
			OnChangedValue(this);
		}
	}
}
