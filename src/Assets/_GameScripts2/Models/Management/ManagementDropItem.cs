/*
 * Animates one dropped sprite as a short bounce. StartDrop records the launch force and a floor 60
 * units below the start position, hides the object, and schedules the parameterless StartDrop by
 * name through Invoke; that overload shows the object and pushes its Rigidbody2D. FixedUpdate then
 * checks, while the body is falling, whether it has passed below that floor, and either relaunches
 * it with a reduced force or freezes it once maxBoundCount is reached.
 */
using UniRx;
using UnityEngine;

public class ManagementDropItem : MonoBehaviour {
	[SerializeField]
	UISprite sprite;

	float dropHeight = 60f;
	float maxBoundCount  = 2;
	float forceReduceRatioX = 0.9f;
	float forceReduceRatioY = 0.9f;

	bool isDropping;
	int boundCount;
	Vector2 force;
	float currentTime;
	Vector2 droppedPosition;

	public void UpdateSprite (string spriteName)
	{
		if (sprite != null) {
			sprite.spriteName = spriteName;
			sprite.MakePixelPerfect ();
		}
	}

	public void StartDrop (Vector2 force, float delay)
	{
		this.force  = force;
		isDropping  = false;
		boundCount  = 0;
		// The floor used for bounce detection; FixedUpdate reads only its y.
		droppedPosition = new Vector2 (0, transform.localPosition.y - dropHeight);
		// Clears leftover motion so the launch force acts on a body at rest.
		GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
		gameObject.SetActive (false);
		Invoke ("StartDrop", delay);
	}

	void StartDrop ()
	{
		gameObject.SetActive (true);
		GetComponent<Rigidbody2D> ().AddForce (force);
		isDropping = true;
	}

	Vector2 ComputeForce()
	{
		// With a launch force of (30, 60) this returns (27, 54). It is computed from the original
		// launch force each time, not from the previous bounce.
		if (boundCount <= 1) {
			return new Vector2 (this.force.x * forceReduceRatioX, this.force.y * forceReduceRatioY);
		}
		return new Vector2 (this.force.x * forceReduceRatioX * forceReduceRatioX, this.force.y * forceReduceRatioY);
	}

	void FixedUpdate ()
	{
		if (false == isDropping) {
			return;
		}

		// Only a falling body is checked, so the upward launch never counts as reaching the floor.
		if (0 > GetComponent<Rigidbody2D> ().velocity.y && maxBoundCount > boundCount) {
			bool isPositionReturned = (droppedPosition.y > transform.localPosition.y);
			if (isPositionReturned) {
				boundCount++;
				// With maxBoundCount 2, the first floor crossing relaunches the item and the
				// second stops it in place by removing gravity and velocity.
				if (boundCount == maxBoundCount) {
					GetComponent<Rigidbody2D> ().gravityScale = 0f;
					GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
					isDropping = false;
				} else {
					GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
					GetComponent<Rigidbody2D> ().AddForce (ComputeForce());
				}
			}
		}
	}
}
