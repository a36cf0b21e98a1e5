/*
 * Pulses its object's X and Y scale on a timer. Update adds the frame time and, each time interval
 * is reached, resets the count and tweens up to scale and back to 1. With the defaults a pulse
 * starts every 2 seconds and lasts 0.3 seconds.
 */
using UnityEngine;
using Uween;

/// <summary>
/// バッジを目立たせる演出
/// 一定の間隔で、少し大きくなってから元の大きさに戻る
/// </summary>
public class BadgeEffectFunction : MonoBehaviour
{
	/// <summary>演出の間隔</summary>
	[SerializeField]
	private float interval = 2.0f;

	/// <summary>大きくなる時の倍率</summary>
	[SerializeField]
	private float scale = 1.2f;

	[SerializeField]
	private float tweenTime = 0.15f;

	private float elapsedTime;

	/// <summary>
	/// 演出を最初からやり直す (すぐに一回目を再生する)
	/// </summary>
	public void Restart()
	{
		enabled = true;
		transform.localScale = Vector3.one;
		elapsedTime = 0f;
		Play();
	}

	/// <summary>
	/// Resets the scale when disabled so a pulse cut off midway does not leave the badge enlarged.
	/// </summary>
	void OnDisable()
	{
		transform.localScale = Vector3.one;
	}

	void Update()
	{
		elapsedTime += Time.deltaTime;
		if (elapsedTime >= interval)
		{
			elapsedTime = 0f;
			Play();
		}
	}

	private void Play()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		TweenSXY.Add(gameObject, tweenTime, scale).EaseOutQuad().Then(() =>
		{
			TweenSXY.Add(gameObject, tweenTime, 1f).EaseInQuad();
		});
	}
}
