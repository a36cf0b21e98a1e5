/*
 * Detects a long press on this object. OnPress starts or stops timing, and Update adds frame time
 * while the press lasts. Once Duration is reached, it fires OnLongPress with this GameObject, once
 * per press.
 */
using System;
using UnityEngine;

/// <summary>
/// 長押しを検出する
/// 押したまま一定時間が経ったら OnLongPress に自分の GameObject を渡す (一度の押下で一回)
/// </summary>
public class LongPressFunction : MonoBehaviour
{
	public Action<GameObject> OnLongPress;

	/// <summary>長押しとみなすまでの時間</summary>
	public float Duration = 0.5f;

	private bool isPressing;
	private bool isFired;
	private float pressedTime;

	/// <summary>
	/// 長押しを検出した後のクリックかどうか (長押しの後の離しをタップとして扱わないため)
	/// </summary>
	public bool IsLongPressed
	{
		get { return isFired; }
	}

	/// <summary>
	/// A new press (true) clears the fired flag and the timer. A release (false) only stops timing,
	/// so IsLongPressed stays true until the next press.
	/// </summary>
	void OnPress(bool isPressed)
	{
		isPressing = isPressed;
		if (isPressed)
		{
			isFired = false;
			pressedTime = 0f;
		}
	}

	void OnDisable()
	{
		// Stops timing so that a press interrupted by disabling the object cannot fire later.
		isPressing = false;
	}

	void Update()
	{
		if (!isPressing || isFired)
		{
			return;
		}
		pressedTime += Time.deltaTime;
		if (pressedTime >= Duration)
		{
			isFired = true;
			if (OnLongPress != null)
			{
				OnLongPress(gameObject);
			}
		}
	}
}
