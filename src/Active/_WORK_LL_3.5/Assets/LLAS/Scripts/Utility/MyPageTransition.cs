/*
 * Plays an entry animation that slides the footer and side bars back into place. StartAnimating
 * records each object's current local position and shifts the footer +500 on y, the left bar -500
 * on x and the right bar +500 on x. It then tweens all three back to the recorded spots.
 */
using System.Collections.Generic;
using GameKit;
using UnityEngine;

public class MyPageTransition : MonoBehaviour
{
	[SerializeField]
	private GameObject LBar;
	[SerializeField]
	private GameObject RBar;
	[SerializeField]
	private GameObject Footer;
	private Dictionary<GameObject, Vector3> originalPositions = new Dictionary<GameObject, Vector3>();
	private void SetStartPosition()
	{
		// Cleared first because Dictionary.Add throws on a key already present, so a second
		// StartAnimating would otherwise fail.
		originalPositions.Clear();
		originalPositions.Add(Footer, Footer.transform.localPosition);
		originalPositions.Add(LBar, LBar.transform.localPosition);
		originalPositions.Add(RBar, RBar.transform.localPosition);
		Footer.AddLocalPositionY(500f);
		LBar.AddLocalPositionX(-500f);
		RBar.AddLocalPositionX(500f);
	}

	public void StartAnimating()
	{
		SetStartPosition();
		foreach (KeyValuePair<GameObject, Vector3> originalPosition in originalPositions)
		{
			iTween.MoveTo(originalPosition.Key, iTween.Hash("x", originalPosition.Value.x, "y", originalPosition.Value.y, "time", 1.5f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo));
		}
	}
}
