/*
 * At Start, places the object at position1 on screens narrower than the threshold and at position2
 * otherwise. For example, 1334×750 gives about 1.78, which selects position2.
 */
using UnityEngine;

public class PositionAdjuster : MonoBehaviour
{
	[SerializeField]
	Vector3 position1;
	[SerializeField]
	Vector3 position2;

	// アスペクト比の閾値
	// AR（横/縦）がこの値を下回っていれば position1 を採用する
	[SerializeField]
	float aspectRatioThreshold = 1.5f;

	void Start()
	{
			float aspectRatio = (float)Screen.width / Screen.height;
			if (aspectRatio < aspectRatioThreshold)
			{
					transform.localPosition = position1;
			}
			else
			{
					transform.localPosition = position2;
			}
	}
}
