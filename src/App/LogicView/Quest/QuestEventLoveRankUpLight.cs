/*
 * Spins two light textures in opposite directions while rotation is on. In each 12-second cycle
 * light1 turns 720 degrees and light2 turns -360 degrees, and the timer then wraps to zero.
 * StartRotation restarts from the beginning of the cycle, and StopRotation freezes both lights at
 * their current angles.
 */
using UnityEngine;

public class QuestEventLoveRankUpLight : MonoBehaviour
{
	[SerializeField]
	private UITexture light1;

	[SerializeField]
	private UITexture light2;

	private const float rotationDuration = 12f;

	private bool isRotating;
	private float currentTime;

	public void StartRotation()
	{
		currentTime = 0;
		isRotating = true;
	}

	public void StopRotation()
	{
		isRotating = false;
	}

	private void Update()
	{
		if (isRotating)
		{
			// At 3 seconds the ratio is 0.25, which gives 180 and -90 degrees. Both lights end a
			// cycle on a whole turn, so wrapping to zero causes no visible jump.
			float ratio = currentTime / rotationDuration;
			light1.transform.localRotation = Quaternion.Euler(0, 0, ratio * 720);
			light2.transform.localRotation = Quaternion.Euler(0, 0, ratio * -360);

			currentTime += Time.deltaTime;
			if (currentTime >= rotationDuration)
			{
				currentTime = 0;
			}
		}
	}
}
