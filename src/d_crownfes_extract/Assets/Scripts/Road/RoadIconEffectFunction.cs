/*
 * While enabled, scales the target each frame between its base scale and maxScale times that on a
 * cosine curve, and puts the base scale back when disabled.
 */
using UnityEngine;

/// <summary>
/// ロードで次に解放できるノードのアイコンを目立たせる
/// 有効な間だけ拡大・縮小を繰り返し、無効にすると元の大きさに戻す
/// </summary>
public class RoadIconEffectFunction : MonoBehaviour
{
	/// <summary>拡大・縮小の周期</summary>
	[SerializeField]
	private float period = 1.0f;

	/// <summary>一番大きい時の倍率</summary>
	[SerializeField]
	private float maxScale = 1.15f;

	/// <summary>演出するアイコン (無ければ自分)</summary>
	[SerializeField]
	private Transform icon;

	private Vector3 baseScale = Vector3.one;
	private bool hasBaseScale;
	private float elapsedTime;

	private Transform Target
	{
		get { return icon != null ? icon : transform; }
	}

	void OnEnable()
	{
		if (!hasBaseScale)
		{
			baseScale = Target.localScale;
			hasBaseScale = true;
		}
		elapsedTime = 0f;
	}

	void OnDisable()
	{
		if (hasBaseScale)
		{
			Target.localScale = baseScale;
		}
	}

	void Update()
	{
		if (period <= 0f)
		{
			return;
		}
		elapsedTime = (elapsedTime + Time.deltaTime) % period;
		// wave goes from 0 to 1 and back over one period: with period 1, t 0.25 gives 0.5 and
		// scale 1.075, t 0.5 gives 1.15.
		var wave = 0.5f - 0.5f * Mathf.Cos(2f * Mathf.PI * elapsedTime / period);
		Target.localScale = baseScale * Mathf.Lerp(1f, maxScale, wave);
	}
}
